/*
 * Shows the player's stored star total, and AddStars counts it up one star at a time, playing a
 * sound and shrinking the number from m_Scale back to normal size for each star.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StarsCounter : MonoBehaviour
{
	[SerializeField]
	private float m_Scale;

	[SerializeField]
	private Transform m_StarsAmount;

	private void Validate()
	{
	}

	private void Start()
	{
		Validate();
		m_StarsAmount.GetComponent<Text>().text = PersistentPool.Resolve<ProgressController>().GetPlayerStars().ToString();
	}

	public IEnumerator AddStars(int addStars, float animationLength)
	{
		for (int i = 1; i <= addStars; i++)
		{
			PersistentPool.Resolve<AudioController>().PlayAddStar();
			float startTime = Time.time;
			float timeFactor = 0;						
			// The label shows the stored total plus i, so the total must not yet include the added
			// stars: 12 stored and 3 added shows 13, 14, 15.
			m_StarsAmount.GetComponent<Text>().text = (PersistentPool.Resolve<ProgressController>().GetPlayerStars() + i).ToString();

			while (timeFactor < 1)
			{
				timeFactor = (Time.time - startTime) / animationLength;
				// Each star takes animationLength seconds, so AddStars lasts about addStars times
				// that, and a count of zero or less ends at once.
				m_StarsAmount.localScale = Vector3.Lerp(Vector3.one * m_Scale, Vector3.one, timeFactor);
				yield return null;
			}
		}
	}
}
