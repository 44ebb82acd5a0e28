/*
 * Fills a message panel with text and, when one is given, a sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class Message : MonoBehaviour
{
	[SerializeField]
	private Text m_Text;

	[SerializeField]
	private Image m_Image;	

	public void SetText(string text, Sprite sprite)
	{
		m_Text.text = text;

		// A null sprite leaves the image's enabled state and its sprite as they were.
		if (sprite != null)
		{
			m_Image.enabled = true;
			m_Image.sprite = sprite;
		}
	}
}
