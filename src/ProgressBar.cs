/*
 * Fills the slider over a fixed time while the main menu loads, then waits for settings before
 * calling LoadMainMenuAsync with true.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent(typeof(Slider))]
public class ProgressBar : MonoBehaviour
{
    [SerializeField]
    private float m_LoadingLength;
    [SerializeField]
    private float m_EvaluationLength;
    [SerializeField]
    private GameObject m_ConfigMessage;

    private Slider m_Slider;

    void Awake()
    {
        m_Slider = GetComponent<Slider>();
    }

    IEnumerator Start()
    {
        SceneController.LoadMainMenuAsync( false );

        float timeToWait;

        // Loaded settings use the loading length; otherwise the evaluation length applies and the
        // config message is shown.
        if ( PersistentPool.Resolve<SettingsController>().m_Loaded )
        {
            timeToWait = m_LoadingLength;
        }
        else
        {
            timeToWait = m_EvaluationLength;
            m_ConfigMessage.SetActive( true );
        }

        var startTime = Time.time;
        var timeFactor = 0f;

        while ( timeFactor < 1f )
        {
            // Elapsed fraction, e.g. 1 second into a 2-second wait gives 0.5.
            timeFactor = ( Time.time - startTime ) / timeToWait;
            m_Slider.value = timeFactor;
            yield return null;
        }

        // Even after the bar fills, the menu call waits for settings.
        while ( !PersistentPool.Resolve<SettingsController>().m_Loaded )
        {
            yield return null;
        }

        SceneController.LoadMainMenuAsync( true );
    }
}
