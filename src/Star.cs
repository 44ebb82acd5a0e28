/*
 * Star image that starts in its start colour and, through Shine, blends to its end colour over the
 * given time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Star : MonoBehaviour
{
	[SerializeField]
	private Color m_StartColor;

	[SerializeField]
	private Color m_EndColor;

	private Image m_Image;

	private void Awake()
	{
		m_Image = GetComponent<Image>();
		m_Image.color = m_StartColor;
	}

	public IEnumerator Shine(float animationTime)
	{
		float startTime = Time.time;
		float timeFactor = 0;
		while (timeFactor < 1)
		{
			// The blend uses elapsed game time, so with animationTime 0.5 a frame at 0.25 s is
			// half blended; Color.Lerp clamps the last factor above 1, so the star ends on the end
			// colour.
			timeFactor = (Time.time - startTime) / animationTime;
			m_Image.color = Color.Lerp(m_StartColor, m_EndColor, timeFactor);
			yield return null;
		}
	}
}
