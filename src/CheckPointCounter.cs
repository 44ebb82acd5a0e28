/*
 * Shows checkpoint progress as "passed / total", where passed is the start amount minus the
 * remaining count.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckPointCounter : MonoBehaviour
{
	[SerializeField]
	public Text m_Text;

	private int m_StartAmount;

	private int m_CurrentAmount;

	public void Init(int amount)
	{
		m_StartAmount = amount;
		m_CurrentAmount = amount;
		// Init must run before Decrease; it resets both counts, so the label starts at "0 /
		// amount".
		m_Text.text = CheckPointPassed().ToString() + " / " + m_StartAmount.ToString();
	}

	public void Decrease()
	{
		m_CurrentAmount--;
		m_Text.text = CheckPointPassed().ToString() + " / " + m_StartAmount.ToString();
	}

	private int CheckPointPassed()
	{
		// With a start of 5, two Decrease calls leave 3 remaining, so 2 passed shows as "2 / 5".
		return m_StartAmount - m_CurrentAmount;
	}
}
