/*
 * Race timer that registers in PersistentPool in Awake and counts up in a coroutine from
 * StartTimer until StopTimer, showing the time to two decimals. Penalties add seconds to the same
 * value, including after the timer stops.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
	private Text m_Text;

	private bool m_IsTimerOn;	

	[HideInInspector]
	public float m_Time
	{
		get;
		private set;
	}

	private void Awake()
	{
		PersistentPool.Register<Timer>(this);
	}

	private void Start()
	{
		m_Text = GetComponent<Text>();
	}

	public void StartTimer()
	{
		// Count resets the time to 0, so each start begins a fresh run.
		StartCoroutine(Count());
	}

	public void StopTimer()
	{
		m_IsTimerOn = false;
	}

	public void AddPenalty(float amount)
	{
		m_Time += amount;
	}

	private IEnumerator Count()
	{
		m_Time = 0;
		m_IsTimerOn = true;

		while (m_IsTimerOn)
		{
			// The timer uses scaled deltaTime, so it does not advance while timeScale is 0 during
			// a pause.
			m_Time += Time.deltaTime;
			m_Text.text = "Timer: " + m_Time.ToString("0.00");
			yield return null;
		}
	}
}
