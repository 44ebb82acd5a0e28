/*
 * At Start, applies the saved graphics flags to the scene. The camera renders a depth texture only
 * when soft particles are on, and with colour correction off it also turns off the correction
 * effect, the vignette, the skid marks, the smoke and the trees if present.
 */
using UnityEngine;

public class SettingsSetup : MonoBehaviour
{
	[SerializeField]
	private Camera m_Camera;

	[SerializeField]
	private GameObject m_Vignette;

	[SerializeField]
	private GameObject m_SkidmarksAndSmoke;

	[SerializeField]
	private GameObject m_StaticSkidmarks;

	[SerializeField]
	private GameObject m_Trees;

	private void OnEnable()
	{
	}

	private void Start()
	{
		SettingsController settingsController = PersistentPool.Resolve<SettingsController>();

		if ((settingsController.m_Config & ConfigFlags.SOFT_PARTICLES) != 0)
		{
			// Soft particles sample the depth texture, so depth is enabled only for that flag;
			// None skips the extra depth pass.
			m_Camera.depthTextureMode = DepthTextureMode.Depth;
		}
		else
		{
			m_Camera.depthTextureMode = DepthTextureMode.None;
		}

		if ((settingsController.m_Config & ConfigFlags.COLOR_CORRECTION) == 0)
		{
			// The camera must carry a ColorCorrectionCurves component, otherwise GetComponent
			// returns null here.
			m_Camera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = false;
			m_Vignette.SetActive(false);
			m_SkidmarksAndSmoke.SetActive(false);
			m_StaticSkidmarks.SetActive(false);
			// m_Trees may be left unassigned in a scene, which is why it is checked.
			if (m_Trees != null)
			{
				m_Trees.SetActive(false);
			}
		}		
	}
}
