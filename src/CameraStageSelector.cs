/*
 * Slides this transform sideways by one configured step, eases toward the target in a coroutine,
 * and raises the static OnTransitionDone event when it arrives.
 */
using System;
using System.Collections;
using UnityEngine;

public class CameraStageSelector : MonoBehaviour
{
	[SerializeField]
	private float m_StepDistanceX;

	public static event Action OnTransitionDone;	

	private void Start()
	{
		
	}
	
	private void MoveRight(float speedFactor)
	{
		Vector3 newPos = transform.position;
		newPos.x += m_StepDistanceX;
		StartCoroutine(MoveTo(newPos, speedFactor));
	}

	private void MoveLeft(float speedFactor)
	{
		Vector3 newPos = transform.position;
		newPos.x -= m_StepDistanceX;
		StartCoroutine(MoveTo(newPos, speedFactor));
	}

	private IEnumerator MoveTo(Vector3 pos, float speedFactor)
	{
		// The lerp only approaches the target and never reaches it exactly, so the loop ends
		// within 0.1 units (squared distance 0.01).
		while ((transform.position - pos).sqrMagnitude > 0.01)
		{
			// Each frame covers speedFactor * deltaTime of the remaining distance, so a factor of
			// 5 at 0.02 s covers 10%, and the motion slows as it nears the target.
			transform.position = Vector3.Lerp(transform.position, pos, speedFactor * Time.deltaTime);
			yield return null;
		}

		// The null check is needed because invoking an event with no subscribers throws.
		if (OnTransitionDone != null)
		{
			OnTransitionDone();
		}
	}
}
