/*
 * Writes an FPS reading to this object's Text every frame, taken from the reciprocal of the
 * smoothed frame time.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSTracker : MonoBehaviour
{
	private Text m_Lable;

	private void Start()
	{
		m_Lable = GetComponent<Text>();
	}

	private void Update()
	{
		// A frame time of 0.0167 s gives 59.88, which the int cast truncates to 59.
		m_Lable.text = "FPS: " + ((int)(1.0f / Time.smoothDeltaTime)).ToString();	
	}
}
