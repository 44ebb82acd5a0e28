/*
 * Throttle button: while a pointer holds it, it eases the shared "Vertical" axis 20% of the way
 * toward 1 on every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Gas : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private bool m_IsButtonDown;

	private float m_Acceleration = 0.2f;

	private void Update()
	{
		if (m_IsButtonDown)
		{
			// From 0 the axis reads 0.2, 0.36, 0.488; from a brake value of -1 it reads -0.6
			// first, so the change of direction takes several frames.
			float throttle = Mathf.Lerp(CustomInput.GetAxis("Vertical"), 1, m_Acceleration);
			CustomInput.SetAxis("Vertical", throttle);
		}
	}

	public void OnPointerDown(PointerEventData data)
	{
		m_IsButtonDown = true;
	}

	public void OnPointerUp(PointerEventData data)
	{
		m_IsButtonDown = false;
	}
}
