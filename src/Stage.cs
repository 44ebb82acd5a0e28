/*
 * Stage panel in the level selector. It hides its lock overlay once the player's total stars reach
 * the requirement, and slides sideways by a given amount, either at once or with an eased
 * coroutine. A new move first snaps any earlier one to its target, so quick repeated moves add up
 * exactly.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Stage : MonoBehaviour
{
	[SerializeField]
	private int m_StarsNeeded;

	[SerializeField]
	private GameObject m_Blocker;

	[SerializeField]
	private Text m_BlockerText;

	private Vector3 m_NewPosition;

	private IEnumerator m_MoveCoroutine;

	private void Start()
	{		
		// The check is inclusive: a stage needing 30 stars unlocks when the player has exactly 30.
		if (m_StarsNeeded <= PersistentPool.Resolve<ProgressController>().GetPlayerStars())
		{
			m_Blocker.SetActive(false);
		}
		else
		{
			m_BlockerText.text = "You need at least '" + m_StarsNeeded.ToString() + " STARS' to play this stage";
		}
	}

	public void MoveAmount(float amount, float speedFactor, bool instant)
	{
		if (m_MoveCoroutine != null)//cancel move coroute if new movement chould start
		{
			StopCoroutine(m_MoveCoroutine);
			transform.localPosition = m_NewPosition;//set to end position
		}

		// The target is taken from the snapped position, so two quick moves of -100 from x = 0 end
		// at -200 and not at a midway point.
		m_NewPosition = transform.localPosition;
		m_NewPosition.x += amount;

		if (instant)
		{
			transform.localPosition = m_NewPosition;
		}
		else
		{
			m_MoveCoroutine = MoveTo(speedFactor);
			StartCoroutine(m_MoveCoroutine);
		}
	}

	private IEnumerator MoveTo(float speedFactor)
	{
		// Stops within 1 unit (squared distance 1), and the next MoveAmount call snaps away the
		// leftover.
		while ((transform.localPosition - m_NewPosition).sqrMagnitude > 1)
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition, m_NewPosition, speedFactor * Time.deltaTime);
			yield return null;
		}
	}
}
