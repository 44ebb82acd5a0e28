using UnityEngine;

/// <summary>
/// Camera used to properly evaluate perfromance config.
/// </summary>
[RequireComponent(typeof(Camera))]
public class ProfilingCamera : MonoBehaviour
{
    private Camera m_Camera;

	// Use this for initialization
	void Start ()
    {
        // A screen-sized target with a 24-bit depth buffer keeps the test off screen at
        // full-resolution cost.
        m_Camera = GetComponent<Camera>();
        //Turns on depth texture mode for soft particles test.
        m_Camera.depthTextureMode = DepthTextureMode.Depth;
        //Antialising test.
        m_Camera.targetTexture = new RenderTexture(Screen.width, Screen.height, 24);
    }

    /// <summary>
    /// Releases the target made in Start, which the engine does not free with the camera.
    /// </summary>
    void OnDestroy()
    {
        m_Camera.targetTexture.Release();
    }

    /// <summary>
    /// Switch off depth texture mode message, for soft particles test.
    /// </summary>
    private void TurnOffSoftParticles()
    {
        // Reached through SendMessage from SettingsController.Evaluate, so it may stay private.
        m_Camera.depthTextureMode = DepthTextureMode.None;
    }
}
