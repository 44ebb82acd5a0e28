/*
 * Level-select button that shows a 1-based number and colours one star image for each star earned.
 * It unlocks when its level has stars, is first in its stage, or follows a level with stars; a
 * locked button keeps its blocker, hides its label and ignores clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour, IPointerClickHandler
{
	[SerializeField]
	private int m_StageID;

	[SerializeField]
	private int m_LevelID;

	[SerializeField]
	private Text m_Lable;

	[SerializeField]
	private Image[] m_Stars;

	[SerializeField]
	private Color m_ActiveStarColor;

	[SerializeField]
	private GameObject m_blocker;

	private bool m_Active;

	private void Validate()
	{
	}

	private void Start()
	{
		Validate();
		m_Lable.text = (m_LevelID+1).ToString();
		int stars = PersistentPool.Resolve<ProgressController>().GetLevelStars(GetAbsoluteLevel());
		if (stars > 0)
		{
			for(int i = 0; i < stars; i++)
			{
				// The m_Stars array must hold at least as many images as the stored star count.
				m_Stars[i].color = m_ActiveStarColor;
			}
		}
		else if(m_LevelID > 0 && PersistentPool.Resolve<ProgressController>().GetLevelStars(GetAbsoluteLevel() - 1) == 0)
		{
			m_Lable.enabled = false;
			return;
		}
		m_blocker.SetActive(false);
		m_Active = true;
	}

	private int GetAbsoluteLevel()
	{
		// Each stage holds ten levels, so stage 2, level 3 maps to absolute level 23.
		return m_StageID * 10 + m_LevelID;
	}

	public void OnPointerClick(PointerEventData data)
	{
		if (!m_Active)
		{
			return;
		}

		PersistentPool.Resolve<AudioController>().PlayClick();
		SceneController.LoadLevel(GetAbsoluteLevel());
	}
}
