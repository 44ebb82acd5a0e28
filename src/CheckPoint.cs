/*
 * Decides when a trigger checkpoint counts as passed, adds a penalty when the wrong part of the
 * car passes it, then reports to GameController and shuts itself down. GameController activates
 * checkpoints one at a time and sends LookAtNextCheckPoint by message, aiming this object at the
 * next one. OnTriggerEnter compares the entering collider's object name with the type. None, Last,
 * Rare and Side pass at once, while Hold waits until OnTriggerStay has added up m_StayAmount
 * seconds. DeactivateCheckpoint picks a sound from the type and m_Failed, reports the pass, hides
 * the effects and destroys the object three seconds later.
 */
using UnityEngine;

/// <summary>
/// Chack point script controlling logic behind the check point behaviour.
/// </summary>
[RequireComponent(typeof(SphereCollider))]
public class CheckPoint : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Smoke;
    [SerializeField]
    private GameObject m_Sparks;
    [SerializeField]
    private GameObject m_Arrow;
    [SerializeField]
    private CheckPointType m_Type;
    [SerializeField]
    private float m_PenaltyAmount;
    [SerializeField]
    private float m_StayAmount;

    private float m_HoldCounter;
    private bool m_Failed;

    // Use this for initialization
    void Start ()
    {
	
	}

    private void LookAtNextCheckPoint(Transform t)
    {
        // GameController passes this checkpoint's own transform when it is the last one, so the
        // arrow is hidden instead of turned.
        if (t == transform)
            m_Arrow.SetActive(false);
        else
            transform.LookAt(t);
    }

    /// <summary>
    /// When car hits check point.
    /// </summary>
    /// <param name="col">Contact info.</param>
    void OnTriggerEnter(Collider col)
    {
        Debug.Log(col.gameObject.name);
        switch (m_Type)
        {
            case CheckPointType.Rare:
                // Car part colliders are matched by GameObject name against the enum name, such as
                // an object named "Rare". Any other name still passes, but it sets m_Failed and
                // adds m_PenaltyAmount.
                if (col.gameObject.name != CheckPointType.Rare.ToString())
                {
                    m_Failed = true;
                    PersistentPool.Resolve<GameController>().AddPenalty(m_PenaltyAmount, "PENALTY!\nPass with rear!");
                }
                break;
            case CheckPointType.Side:
                if (col.gameObject.name != CheckPointType.Side.ToString())
                {
                    m_Failed = true;
                    PersistentPool.Resolve<GameController>().AddPenalty(m_PenaltyAmount, "PENALTY!\nPass with Side!");
                }
                break;
            case CheckPointType.Hold:
                // The wait sound and a zero-second "STOP!" message appear only while m_HoldCounter
                // is still 0. The return skips deactivation, so a Hold checkpoint can only pass
                // through OnTriggerStay.
                if (m_HoldCounter == 0 && col.gameObject.name != CheckPointType.Side.ToString())
                {
                    PersistentPool.Resolve<AudioController>().PlayCheckPointWait();
                    PersistentPool.Resolve<GameController>().AddPenalty(0, "STOP!");
                }
                return;
        }
        DeactivateCheckpoint();
    }

    void OnTriggerStay(Collider col)
    {
        // Time adds up across every frame a collider stays inside. For example, with m_StayAmount
        // 2 at 60 fps, it passes on about the 121st frame.
        m_HoldCounter += Time.deltaTime;
        if (m_HoldCounter > m_StayAmount)
        {
            DeactivateCheckpoint();
        }
    }

    private void DeactivateCheckpoint()
    {
        PlaySound();
        PersistentPool.Resolve<GameController>().CheckPointPassed();
        m_Smoke.SetActive(false);
        m_Sparks.SetActive(false);
        // Turning off the collider stops further trigger callbacks, so the pass is reported only
        // once even though the object lives three more seconds.
        GetComponent<SphereCollider>().enabled = false;
        Destroy(gameObject, 3);
    }

    /// <summary>
    /// Checks and plays correct sound.
    /// </summary>
    private void PlaySound()
    {
        switch (m_Type)
        {
            case CheckPointType.Last:
                PersistentPool.Resolve<AudioController>().PlayFinish();
                break;
            case CheckPointType.None:
            case CheckPointType.Hold:
                PersistentPool.Resolve<AudioController>().PlayCheckPointPass();
                break;
            default:
                // Only Rare and Side reach this branch, and m_Failed chooses between the fail
                // sound and the pass sound.
                if (m_Failed)
                {
                    PersistentPool.Resolve<AudioController>().PlayCheckPointFail();
                }
                else
                {
                    PersistentPool.Resolve<AudioController>().PlayCheckPointPass();
                }
                break;
        }
    }

    /// <summary>
    /// Check point types.
    /// </summary>
    private enum CheckPointType
    {
        None = 0,
        Last,
        Rare,
        Side,
        Hold
    }
}
