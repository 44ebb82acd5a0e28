/*
 * Flashes a short message by setting the text and firing the animator's "Flash" trigger. The
 * Animator must be on the same object and is fetched in Start, so FlashMessage works only after
 * Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class MessageFlash : MonoBehaviour
{
	[SerializeField]
	private Text m_Text;	

	private Animator m_Animator;

	private void Start()
	{
		m_Animator = GetComponent<Animator>();
	}

	public void FlashMessage(string msg)
	{
		m_Text.text = msg;
		m_Animator.SetTrigger("Flash");
	}
}
