/*
 * Loads saved performance and control flags from PlayerPrefs, and measures the frame rate to
 * choose a performance config when none is saved. Awake registers the first instance. m_Loaded
 * becomes true once a config is available, either right away from prefs or when Evaluate finishes.
 * Evaluate raises the quality level and turns every feature on, then walks the ConfigFlags values,
 * dropping one feature per case and counting frames for a second. The first step faster than
 * m_MinimalFPS is saved.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Controls game settings.
/// </summary>
public class SettingsController : MonoBehaviour
{
    [SerializeField]
    private int m_MinimalFPS;
    [SerializeField]
    private GameObject m_EvaluationCamera;

    
    public bool m_Loaded { get; private set; }
    
    [HideInInspector]
    public ConfigFlags m_Config;
    [HideInInspector]
    public ControlConfigFlags m_ControlConfig;

    void Awake()
    {
        if (PersistentPool.IsRegistred<SettingsController>())
        {
            Destroy(this);
        }
        else
        {
            m_Loaded = false;
            Load();
            PersistentPool.Register<SettingsController>(this);
        }
    }

    /// <summary>
    /// Load config from player prefs.
    /// </summary>
    void Load()
    {
        m_Config = (ConfigFlags)PlayerPrefs.GetInt("PerformanceConfig");
        m_ControlConfig = (ControlConfigFlags)PlayerPrefs.GetInt("ControlConfig");

        // A control config stored as NONE, or never stored, falls back to BUTTONS.
        if (m_ControlConfig == ControlConfigFlags.NONE)
            m_ControlConfig = ControlConfigFlags.BUTTONS;

        // With no saved performance config, measuring starts, and m_Loaded stays false until
        // Evaluate stores a result.
        if (m_Config == ConfigFlags.NONE)
        {
            StartCoroutine(Evaluate());
        }
        else
        {
            m_Loaded = true;
            // A saved config with ANTIALIASING was measured while Evaluate had raised the quality
            // level, so the same raise is repeated on each start. Without it, Evaluate had lowered
            // the level back.
            if ((m_Config & ConfigFlags.ANTIALIASING) != 0)
            {
                Debug.Log("Increasing quality level");
                QualitySettings.IncreaseLevel(true);
            }
        }
    }

    /// <summary>
    /// Save config to player prefs.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt("PerformanceConfig", (int)m_Config);
        PlayerPrefs.SetInt("ControlConfig", (int)m_ControlConfig);
    }

    /// <summary>
    /// Evaluates best performance config and saves it if device can handle no less 20 fps.
    /// </summary>
    /// <returns>Coroutine wait.</returns>
    IEnumerator Evaluate()
    {
        // Measuring begins only after a frame has finished rendering.
        yield return new WaitForEndOfFrame();
        m_EvaluationCamera.SetActive(true);
        QualitySettings.IncreaseLevel(true);
        // Every feature starts switched on, and each later case removes one of them, so the config
        // shrinks step by step.
        m_Config = (ConfigFlags.CHECKED | ConfigFlags.COLOR_CORRECTION | ConfigFlags.ANTIALIASING | ConfigFlags.SOFT_PARTICLES);
        foreach (ConfigFlags flag in System.Enum.GetValues(typeof(ConfigFlags)))
        {
            Debug.Log(flag);
            switch (flag)
            {
                case ConfigFlags.NONE:
                    continue;
                case ConfigFlags.SOFT_PARTICLES:
                    break;
                case ConfigFlags.ANTIALIASING:
                    // This step tests without soft particles, so the evaluation camera's depth
                    // texture is switched off to match.
                    m_Config &= ~ConfigFlags.SOFT_PARTICLES;
                    m_EvaluationCamera.SendMessage("TurnOffSoftParticles");
                    break;
                case ConfigFlags.COLOR_CORRECTION:
                    m_Config &= ~ConfigFlags.ANTIALIASING;
                    // Dropping antialiasing also undoes the quality raise made before the loop.
                    QualitySettings.DecreaseLevel(true);
                    break;
                case ConfigFlags.CHECKED:
                    // When no earlier step was fast enough, only CHECKED remains. Saving this
                    // non-NONE value makes Load skip the evaluation on later starts.
                    m_Config &= ~ConfigFlags.COLOR_CORRECTION;
                    Save();
                    m_Loaded = true;
                    yield break;
            }

            // After a one-second pause, the frames counted over the next second give the frame
            // rate. For example, 25 frames against an m_MinimalFPS of 20 keeps the current flags.
            yield return new WaitForSeconds(1);

            float startTime = Time.time;
            float fpsCount = 0;

            while (Time.time - startTime < 1)
            {
                fpsCount++;
                yield return null;
            }
            Debug.Log(fpsCount);
            if (fpsCount > m_MinimalFPS)
            {
                Save();
                m_Loaded = true;
                yield break;
            }
        }
        yield return null;
    }
}
