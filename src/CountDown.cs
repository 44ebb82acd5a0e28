/*
 * Each time the object is enabled, it counts down from the configured start once per second with a
 * tick sound, then plays the go sound, tells the GameController and deactivates itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CountDown : MonoBehaviour
{
	[SerializeField]
	private int m_CountdownStart;

	[SerializeField]
	private Text m_Text;

	private void OnEnable()
	{
		StartCoroutine(StartCountdown());
	}

	private void Start()
	{
		
	}

	private IEnumerator StartCountdown()
	{		
		// A start of 3 shows 3, 2, 1 one second apart; a start of zero or less goes straight to
		// go.
		for (int i = m_CountdownStart; i > 0; i--)
		{
			PersistentPool.Resolve<AudioController>().PlayCount();			
			m_Text.text = i.ToString();
			yield return new WaitForSeconds(1);
		}
		PersistentPool.Resolve<AudioController>().PlayGo();
		PersistentPool.Resolve<GameController>().OnCountDownEnd();
		// Because the object deactivates here, a later SetActive(true) runs the countdown again
		// through OnEnable.
		gameObject.SetActive(false);
	}
}
