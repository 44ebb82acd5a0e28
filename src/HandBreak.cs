/*
 * Handbrake button: while a press is held it sets the "Jump" axis to 1 every frame, and the public
 * static flag is shared by every instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HandBreak : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public static bool s_Active = false;

	private float m_BreakAmount;

	private float m_TorqueAcceleration = 1;

	private void Update()
	{
		if (s_Active)
		{
			CustomInput.SetAxis("Jump", 1);
		}
	}

	public void OnPointerDown(PointerEventData data)
	{
		s_Active = true;
	}

	public void OnPointerUp(PointerEventData data)
	{
		s_Active = false;
	}
}
