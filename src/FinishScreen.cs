/*
 * Runs the end-of-level screen: it shows the run time, lights the earned stars one by one,
 * animates the star counter, saves the stars, reveals the next, replay and menu buttons as earned,
 * and reports the result to analytics. Everything after Start runs in one coroutine, so the
 * buttons appear only after the animations finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class FinishScreen : MonoBehaviour
{
	[SerializeField]
	private Text m_Time;

	[SerializeField]
	private Star[] m_Stars;

	[SerializeField]
	private StarsCounter m_StarCounter;

	[SerializeField]
	private GameObject m_NextButton;

	[SerializeField]
	private GameObject m_ReplayButton;

	[SerializeField]
	private GameObject m_MenuButton;

	[SerializeField]
	private float m_StarAnimationLength;

	[SerializeField]
	private float m_CounterAnimationLength;

	private void Validate()
	{
	}

	private void Start()
	{
		Validate();
		// The time comes from the Timer registered in PersistentPool, so that Timer must be
		// registered before this Start runs.
		m_Time.text = "YOUR TIME: " + PersistentPool.Resolve<Timer>().m_Time.ToString("0.00");
		StartCoroutine(ShowResults());
	}

	private IEnumerator ShowResults()
	{
		int stars = PersistentPool.Resolve<GameController>().CalculateStars();
		ProgressController progressController = PersistentPool.Resolve<ProgressController>();
		Debug.Log(stars);
		// Each star's Shine coroutine runs on the star's own object, and the wait after it spaces
		// the stars so they light one after another.
		for (int i = 0; i < stars; i++)
		{
			PersistentPool.Resolve<AudioController>().PlayStarWon();
			m_Stars[i].StartCoroutine("Shine", m_StarAnimationLength);
			yield return new WaitForSeconds(m_StarAnimationLength);
		}

		// The counter and the saved totals grow by the value the progress controller returns for
		// this star count, not by stars itself.
		int starsToAdd = progressController.GetCurrentLevelStarsDiff(stars);

		StartCoroutine(m_StarCounter.AddStars(starsToAdd, m_CounterAnimationLength));
		// The wait is scaled by the stars earned this run, while the counter coroutine runs one
		// step for each of starsToAdd.
		yield return new WaitForSeconds(m_CounterAnimationLength * stars);

		// The stars are saved after the counter has started, and the counter reads the stored
		// player total as its base.
		progressController.AddLevelAndPlayerStars(starsToAdd);

		// Next appears only if the level has at least one star and the next ID is not a multiple
		// of 10; level 9 is the last of a ten-level stage, and 10 % 10 == 0 hides Next.
		if (progressController.GetLevelStars() > 0 && (SceneController.s_CurrentLevelID+1) % 10 != 0)
		{
			m_NextButton.SetActive(true);
		}
		// Replay is offered unless all three stars were earned.
		if (stars != 3)
		{
			m_ReplayButton.SetActive(true);
		}

		SubmitResults(stars);

		m_MenuButton.SetActive(true);
	}

	/// <summary>
	/// Sends a "levelOver" event with the level ID and stars to Unity Analytics, and logs a
	/// complete or failed screen to the second analytics service depending on whether any star was
	/// earned.
	/// </summary>
	private void SubmitResults(int stars)
	{
		string eventName = "levelOver";
        Dictionary<string, object> eventValues = new Dictionary<string, object>
        {
            { "levelID", SceneController.s_CurrentLevelID },
            { "stars", stars }
        };
        Analytics.CustomEvent(eventName, eventValues);

		if (stars > 0)
		{
			GoogleAnalytics.Instance.LogScreen("Level" + SceneController.s_CurrentLevelID + "complete");
			GoogleAnalytics.Instance.LogEvent("LevelComplete", "Level" + SceneController.s_CurrentLevelID, stars.ToString(), 0);
		}
		else
		{
			GoogleAnalytics.Instance.LogScreen("Level" + SceneController.s_CurrentLevelID + "failed");
		}
	}
}
