/*
 * Lets the player page through stages one at a time, sliding them sideways by the width of this
 * panel. Start parks every stage except the first one width to the right. MoveRight and MoveLeft
 * slide the current and neighbouring stage together, update the headline and hide both buttons.
 * The buttons come back only when CameraStageSelector raises OnTransitionDone, which calls
 * EnableButtons.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelector : MonoBehaviour
{
    [SerializeField]
    Stage[] m_Stages;

    [SerializeField]
    GameObject m_LeftButton;

    [SerializeField]
    GameObject m_RightButton;

    [SerializeField]
    Text m_Headline;

    [Range(1, 30)]
    [SerializeField]
    float m_SpeedFactor;

    int m_StageIndex;

    /// <summary>
    /// Read from this object's RectTransform in Start and used as the distance each stage travels
    /// per step.
    /// </summary>
    float m_ScreenWidth;

    void OnEnable() {
        CameraStageSelector.OnTransitionDone += EnableButtons;
    }

    void OnDisable() {
        CameraStageSelector.OnTransitionDone -= EnableButtons;
    }

    void Validate() {

    }

    void Start()
    {
        Validate();

        m_ScreenWidth = GetComponent<RectTransform>().rect.width;
        HideInactiveStages();
        DisableButtons();
        EnableButtons();
        UpdateHeadline();
    }

    public void MoveRight()
    {
        if (IsRightLast()) {
            return;
        }
        PersistentPool.Resolve<AudioController>().PlayClick();
        // Slide the current stage out to the left, then slide the next one, parked one width to
        // the right, into view.
        MoveStageLeft();
        m_StageIndex++;
        MoveStageLeft();
        UpdateHeadline();
        DisableButtons();
        Camera.main.SendMessage("MoveRight", m_SpeedFactor);
    }

    public void MoveLeft()
    {
        if (IsLeftLast()) {
            return;
        }
        PersistentPool.Resolve<AudioController>().PlayClick();
        MoveStageRight();
        m_StageIndex--;
        MoveStageRight();
        UpdateHeadline();
        DisableButtons();
        Camera.main.SendMessage("MoveLeft", m_SpeedFactor);
    }

    private void HideInactiveStages() {
        // Index 0 stays in view. The index is borrowed so MoveStageRight can move each other
        // stage, then reset to 0.
        for (int i = 1;i < m_Stages.Length; i++) {
            m_StageIndex = i;
            MoveStageRight(true);
        }
        m_StageIndex = 0;
    }

    private void UpdateHeadline() {
        m_Headline.text = "Stage: " + m_Stages[m_StageIndex].name;
    }

    private void MoveStageLeft(bool instant = false) {
        m_Stages[m_StageIndex].MoveAmount(-m_ScreenWidth, m_SpeedFactor, instant);
    }

    private void MoveStageRight(bool instant = false) {
        m_Stages[m_StageIndex].MoveAmount(m_ScreenWidth, m_SpeedFactor, instant);
    }

    private void DisableButtons() {
        m_LeftButton.SetActive(false);
        m_RightButton.SetActive(false);
    }

    private void EnableButtons() {
        // With three stages, index 0 shows only the right button and index 2 only the left.
        if (!IsLeftLast()) {
            m_LeftButton.SetActive(true);
        }
        if (!IsRightLast()) {
            m_RightButton.SetActive(true);
        }
    }

    private bool IsLeftLast() {
        return m_StageIndex == 0;
    }

    private bool IsRightLast() {
        return m_StageIndex == m_Stages.Length - 1;
    }
}
