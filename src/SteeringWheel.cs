/*
 * On-screen steering wheel: dragging turns it by the angle the pointer sweeps around its centre,
 * kept under one full turn either way, and releasing lets it spring back toward zero. Every frame
 * the rotation is written to s_SteerAmount and the "Horizontal" axis, normalised to the -1..1
 * range with its sign flipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SteeringWheel : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	private RectTransform m_RectTransofrm;

	public static float s_SteerAmount = 0;

	private Vector2 m_CenterPosition;

	private Vector2 m_StartVector;

	private Vector2 m_EndVector;

	private float m_CurrentSteeringAngle;

	private bool m_IsSteering;

	private float m_MaxSteeringAngle = 360;

	private float m_SteerBackFactor = 1;

	private void Start()
	{
		m_RectTransofrm = GetComponent<RectTransform>();
		// The centre is read in Start and used as the pivot for every drag angle.
		m_CenterPosition = m_RectTransofrm.position;
	}

	private void Update()
	{
		if (!m_IsSteering)
		{
			// While released, the angle shrinks by 20% per frame, so 180 becomes 144, then 115.2.
			m_CurrentSteeringAngle = Mathf.Lerp(m_CurrentSteeringAngle, 0, 0.2f);
		}

		m_RectTransofrm.rotation = Quaternion.Euler(0, 0, m_CurrentSteeringAngle);

		// The angle is divided by the 360-degree limit and negated, so 90 degrees becomes -0.25.
		s_SteerAmount = -m_CurrentSteeringAngle / m_MaxSteeringAngle;

		CustomInput.SetAxis("Horizontal", s_SteerAmount);
	}

	public void OnBeginDrag(PointerEventData data)
	{
		m_IsSteering = true;
	}

	public void OnEndDrag(PointerEventData data)
	{
		m_IsSteering = false;
	}

	public void OnDrag(PointerEventData data)
	{
		m_EndVector = data.position - m_CenterPosition;
		// The previous pointer vector is rebuilt from this event's delta, so each drag event adds
		// only the angle swept since the last one.
		m_StartVector = m_EndVector - data.delta;

		// The sign of the cross product's z gives the sweep direction, positive for
		// counter-clockwise to match positive Euler z; a move along the same line gives 0 and adds
		// nothing.
		float turnDirection = Vector3.Cross(new Vector3(m_StartVector.x, m_StartVector.y, 0), new Vector3(m_EndVector.x, m_EndVector.y, 0)).normalized.z;
		float turnAmount = Vector2.Angle(m_StartVector, m_EndVector);

		float angleToSteer = turnDirection * turnAmount;

		// A step that would reach or pass 360 degrees either way is dropped whole, not clipped.
		if (Mathf.Abs(m_CurrentSteeringAngle + angleToSteer) < m_MaxSteeringAngle)
		{
			m_CurrentSteeringAngle += angleToSteer;
		}
	}
}
