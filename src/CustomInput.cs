using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Custom input script. Replaces Unity horrible input system.
/// </summary>
public class CustomInput : MonoBehaviour
{
    /// <summary>
    /// Static, so axes are read and set without an instance. Awake recreates both dictionaries and
    /// drops earlier values.
    /// </summary>
    private static Dictionary<string, float> s_Parameters;
    private static Dictionary<string, bool> s_DirtyFlags;

    // Use this for initialization
    void Awake ()
    {
        s_Parameters = new Dictionary<string, float>();
        s_DirtyFlags = new Dictionary<string, bool>();
        ResetValues();
    }

    void LateUpdate()
    {
        DecreseValues();
    }

    /// <summary>
    /// Only Horizontal, Vertical and Jump exist until SetAxis adds another name. Reading an unknown
    /// name throws KeyNotFoundException.
    /// </summary>
    public static float GetAxis(string axisName)
    {
        return s_Parameters[axisName];
    }

    public static void SetAxis(string axisName, float value)
    {
        s_DirtyFlags[axisName] = true;
        s_Parameters[axisName] = value;
    }

    void ResetValues()
    {
        s_Parameters["Horizontal"] = 0;
        s_Parameters["Vertical"] = 0;
        s_Parameters["Jump"] = 0;

        s_DirtyFlags["Horizontal"] = false;
        s_DirtyFlags["Vertical"] = false;
        s_DirtyFlags["Jump"] = false;
    }

    /// <summary>
    /// An axis not set this frame halves each frame, 1 -&gt; 0.5 -&gt; 0.25. Names added by SetAxis
    /// beyond these three never decay.
    /// </summary>
    void DecreseValues()
    {
        //Keep speed/steer axes free of sudden changes.
        if (s_DirtyFlags["Horizontal"])
            s_DirtyFlags["Horizontal"] = false;
        else
            s_Parameters["Horizontal"] = Mathf.Lerp(s_Parameters["Horizontal"], 0, 0.5f);


        if (s_DirtyFlags["Vertical"])
            s_DirtyFlags["Vertical"] = false;
        else
            s_Parameters["Vertical"] = Mathf.Lerp(s_Parameters["Vertical"], 0, 0.5f);


        //Action is digital and needs to be 0 the frame after being dirty.
        if (s_DirtyFlags["Jump"])
            s_DirtyFlags["Jump"] = false;
        else
            s_Parameters["Jump"] = 0;
    }
}
