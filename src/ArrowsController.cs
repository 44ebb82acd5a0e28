/*
 * Steering arrow button that eases the shared "Horizontal" input axis toward -1 or +1 on every
 * frame while a pointer holds it; releasing it only stops the writes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ArrowsController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public enum Direction
	{
		/// <summary>
		/// These numeric values are the axis targets, cast to int in Update.
		/// </summary>
		LEFT = -1, RIGHT = 1
	};

	[SerializeField]
	private Direction m_Direction;

	private bool m_IsButtonDown;

	private float m_Acceleration = 0.3f;

	private void Update()
	{
		if (m_IsButtonDown)
		{
			// Each frame covers 30% of the remaining gap, so from 0 toward RIGHT the axis reads
			// 0.3, then 0.51, then 0.657, nearing 1 without passing it.
			float steerAmout = Mathf.Lerp(CustomInput.GetAxis("Horizontal"), (int)m_Direction, m_Acceleration);
			CustomInput.SetAxis("Horizontal", steerAmout);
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
