/*
 * Options panel that syncs its arrow and tilt toggles with the saved control-config flags and
 * applies them to the gameplay UI. Switching one scheme on saves it as the only scheme, while
 * switching one off just hides that control and saves nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour
{
	[SerializeField]
	private Toggle m_ArrowToggle;

	[SerializeField]
	private Toggle m_TiltToggle;

	private void Start()
	{
		// The controls and toggles are synced only in a gameplay scene, where GameUIController has
		// registered; elsewhere the toggles keep their scene values.
		if (PersistentPool.IsRegistred<GameUIController>())
		{
			SettingsController settingsController = PersistentPool.Resolve<SettingsController>();

			bool isArrows = (settingsController.m_ControlConfig & ControlConfigFlags.BUTTONS) != 0;
			PersistentPool.Resolve<GameUIController>().ToggleArrowControll(isArrows);
			m_ArrowToggle.isOn = isArrows;

			bool isTilt = (settingsController.m_ControlConfig & ControlConfigFlags.TILT) != 0;
			PersistentPool.Resolve<GameUIController>().ToggleTiltControll(isTilt);
			m_TiltToggle.isOn = isTilt;
		}
	}

	public void ToggleTiltControll(bool state)
	{
		// Needs a registered GameUIController, since the result is not checked.
		PersistentPool.Resolve<GameUIController>().ToggleTiltControll(state);

		if (state)
		{
			// Assigning the single flag replaces the whole config, which drops BUTTONS if it was
			// set.
			PersistentPool.Resolve<SettingsController>().m_ControlConfig = ControlConfigFlags.TILT;
			PersistentPool.Resolve<SettingsController>().Save();
		}
	}

	public void ToggleArrowControll(bool state)
	{
		PersistentPool.Resolve<GameUIController>().ToggleArrowControll(state);

		if (state)
		{
			// Likewise, this replaces any TILT flag with BUTTONS.
			PersistentPool.Resolve<SettingsController>().m_ControlConfig = ControlConfigFlags.BUTTONS;
			PersistentPool.Resolve<SettingsController>().Save();
		}
	}
}
