/*
 * Brake button: while a press is held it sets the "Vertical" axis to -1 every frame, and the flag
 * is public and static, so every instance shares it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Break : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public static bool s_Active = false;

	private float m_BreakAmount;

	private float m_TorqueAcceleration = 1;

	private void Update()
	{
		if (s_Active)
		{
			CustomInput.SetAxis("Vertical", -1);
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
