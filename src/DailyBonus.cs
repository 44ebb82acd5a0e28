using System;
using System.Collections;
using UnityEngine;

public class DailyBonus : MonoBehaviour
{
	[SerializeField]
	private StarsCounter m_StarCounter;

	[SerializeField]
	private float m_AddStarAnimationLength;

	[SerializeField]
	private int m_StarsToAdd;

	[SerializeField]
	private GameObject m_Panel;

	private IEnumerator Start()
	{
		yield return new WaitForEndOfFrame();
		// Compares local calendar days as yyyyMMdd, so the bonus is given at most once per local
		// day. The stars are saved after the counter's animation, which shows the saved total plus
		// the stars added so far, and the day with them.
		if(PlayerPrefs.GetString("LastBonus") != DateTime.Now.ToString("yyyyMMdd"))
		{
			m_Panel.SetActive(true);
			yield return StartCoroutine(m_StarCounter.AddStars(m_StarsToAdd, m_AddStarAnimationLength));
			PersistentPool.Resolve<ProgressController>().AddPlayerStars(m_StarsToAdd);
			PlayerPrefs.SetString("LastBonus", DateTime.Now.ToString("yyyyMMdd"));
		}
		else
		{
			gameObject.SetActive(false);
		}      
	}
}
