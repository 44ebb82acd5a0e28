/*
 * Acts as the UI hub for a gameplay scene: it registers itself in PersistentPool so other objects
 * can resolve it, and its button handlers switch screens, play the click sound, and pause or
 * resume time. Pausing sets the global Time.timeScale to 0 and flags the GameController. The
 * selector, main menu and restart paths set the scale back to 1 before loading, since it would
 * otherwise stay frozen in the next scene. It also passes checkpoint and flash-message calls on to
 * its child widgets and re-applies the pause when the app regains focus.
 */
using System.Collections;
using UnityEngine;

public class GameUIController : MonoBehaviour
{
	[SerializeField]
	private GameObject m_PauseScreen;

	[SerializeField]
	private GameObject m_OptionScreen;

	[SerializeField]
	private GameObject m_LoadingScreen;

	[SerializeField]
	private GameObject m_MessageScreen;

	[SerializeField]
	private GameObject m_CountDown;

	[SerializeField]
	private GameObject m_FinishScreen;

	[SerializeField]
	private MessageFlash m_MessageFlash;

	[SerializeField]
	private CheckPointCounter m_CheckPointCounter;

	[SerializeField]
	private GameObject m_ArrowController;

	[SerializeField]
	private GameObject m_TiltController;

	private void Awake()
	{
		// Registering in Awake lets other objects resolve this controller in their own Start.
		PersistentPool.Register<GameUIController>(this);
	}

	private void Validate()
	{
	}

	private void Start()
	{
		Validate();
	}

	public void LoadLevelSelector()
	{
		PersistentPool.Resolve<AudioController>().PlayClick();
		// Resets the scale because the selector can be reached from the paused screen.
		Time.timeScale = 1;
		SceneController.LoadLevelSelector();
	}

	public void LoadMoreGames()
	{
		PersistentPool.Resolve<AudioController>().PlayClick();
		// Opens an external store page through the platform's URL handler.
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Games");
	}

	public void LoadRateUs()
	{
		PersistentPool.Resolve<AudioController>().PlayClick();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.sample.policecardrivingacademy");
	}

	public void LoadMainMenu()
	{
		PersistentPool.Resolve<AudioController>().PlayClick();
		Time.timeScale = 1;
		SceneController.LoadMainMenu();
	}

	public void PauseGame()
	{
		PersistentPool.Resolve<AudioController>().PlayClick();
		// A timeScale of 0 freezes physics and every deltaTime-driven motion, and the flag lets
		// the GameController see that the game is paused.
		Time.timeScale = 0;
		PersistentPool.Resolve<GameController>().m_IsPaused = true;
		m_PauseScreen.SetActive(true);
	}

	public void ResumeGame()
	{
		PersistentPool.Resolve<AudioController>().PlayClick();
		m_PauseScreen.SetActive(false);
		PersistentPool.Resolve<GameController>().m_IsPaused = false;
		Time.timeScale = 1;
	}

	public void ShowOptions()
	{
		IAS_Manager.Instance.ResetMainBanners();
		PersistentPool.Resolve<AudioController>().PlayClick();
		m_OptionScreen.SetActive(true);
	}

	public void HideOptions()
	{
		PersistentPool.Resolve<AudioController>().PlayClick();
		m_OptionScreen.SetActive(false);
	}

	public void ToggleTiltControll(bool state)
	{
		m_TiltController.SetActive(state);
	}

	public void ToggleArrowControll(bool state)
	{
		m_ArrowController.SetActive(state);
	}

	public void Restart()
	{
		// The loading screen is shown before the reload starts, so it covers the transition.
		m_LoadingScreen.SetActive(true);
		PersistentPool.Resolve<AudioController>().PlayClick();
		Time.timeScale = 1;
		SceneController.ReloadGameplay();
	}

	public void NextLevel()
	{
		PersistentPool.Resolve<AudioController>().PlayClick();
		SceneController.LoadNextLevel();
	}

	public void ShowMessageWindow(string text, Sprite sprite)
	{
		// An empty text means there is no message, so the countdown starts at once; otherwise the
		// message is shown and the countdown waits for HideMessageWindow.
		if (text == string.Empty)
		{
			m_CountDown.SetActive(true);
			return;
		}

		m_MessageScreen.SetActive(true);
		// The sprite is optional, and Message leaves its image untouched when the sprite is null.
		m_MessageScreen.GetComponent<Message>().SetText(text, sprite);		
	}

	public void HideMessageWindow()
	{
		PersistentPool.Resolve<AudioController>().PlayClick();
		m_MessageScreen.SetActive(false);
		// Closing the message is what starts the countdown and, through it, the race.
		m_CountDown.SetActive(true);
	}

	public void ShowFinishScreen()
	{
		IAS_Manager.Instance.ResetMainBanners();
		m_FinishScreen.SetActive(true);
	}

	public void ShowMessageFlash(string msg)
	{
		m_MessageFlash.FlashMessage(msg);
	}

	public void InitCheckPointCounter(int amount)
	{
		m_CheckPointCounter.Init(amount);
	}

	public void DecreaseCheckPointCOunter()
	{
		m_CheckPointCounter.Decrease();
	}

	/// <summary>
	/// Waits one frame, then zeroes timeScale again if focus returned while the pause screen is
	/// open, so a paused game stays frozen; the null check covers a destroyed screen.
	/// </summary>
	private IEnumerator OnApplicationFocus(bool focusStatus)
	{
		yield return null;
		if (focusStatus && m_PauseScreen != null && m_PauseScreen.activeSelf)
		{
			Time.timeScale = 0;
		}
	}
}
