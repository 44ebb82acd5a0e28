/*
 * Runs one level: it shows the brief, reveals checkpoints one at a time in the order they sit
 * under m_CheckPointsHolder, and turns the timed result into stars. Start blocks the car and shows
 * the first checkpoint, and the car stays blocked until OnCountDownEnd starts the Timer. Each
 * CheckPointPassed call moves m_CurrentCheckPointIndex forward. When it reaches the array length,
 * the timer stops, the car is blocked and the finish screen appears two seconds later. Penalties
 * from checkpoints and cones go through AddPenalty to the Timer and to a UI flash.
 */
using UnityEngine;

/// <summary>
/// Game controller. Controls all game and level logic.
/// </summary>
public class GameController : MonoBehaviour
{
    [SerializeField]
    private string m_MissionBrief;
    [SerializeField]
    private Sprite m_MissionSprite;

    [Header("Stars Norms")]
    [SerializeField]
    private float m_OneStarsMax;
    [SerializeField]
    private float m_TwoStarsMax;
    [SerializeField]
    private float m_ThreeStarsMax;
    [SerializeField]
    private Transform m_CheckPointsHolder;

    public bool m_IsPaused;

    private GameObject[] m_CheckPoints;
    private int m_CurrentCheckPointIndex;

    void Awake()
    {
        // Registering in Awake lets checkpoints and other scripts resolve this controller from
        // their Start or trigger callbacks.
        PersistentPool.Register<GameController>(this);
    }

    // Use this for initialization
    void Start ()
    {
        PersistentPool.Resolve<EVP.VehicleStandardInput>().m_IsCarBlocked = true;
        PersistentPool.Resolve<GameUIController>().ShowMessageWindow(m_MissionBrief, m_MissionSprite);
        // The array must exist before ActivateActualCheckPoint and InitCheckPointCounter read its
        // length.
        BuildCheckPointsArray();
        ActivateActualCheckPoint();
        PersistentPool.Resolve<GameUIController>().InitCheckPointCounter(m_CheckPoints.Length);
	}

    /// <summary>
    /// Puts all check points from m_CheckPointsHolder into array.
    /// </summary>
    void BuildCheckPointsArray()
    {
        int len = m_CheckPointsHolder.childCount;
        m_CheckPoints = new GameObject[len];

        for (int i = 0; i < len; i++)
        {
            // The order of children in the hierarchy sets the order in which checkpoints must be
            // passed.
            m_CheckPoints[i] = m_CheckPointsHolder.GetChild(i).gameObject;
        }
    }

    /// <summary>
    /// Calculates player stars.
    /// </summary>
    /// <returns>Player stars.</returns>
    public int CalculateStars()
    {
        float time = PersistentPool.Resolve<Timer>().m_Time;
        // The thresholds nest: the time must be under m_OneStarsMax for any star, and under each
        // smaller maximum for more. For example, with maximums 60/45/30, a time of 40 gives 2
        // stars, and 60 or more gives 0.
        if (time < m_OneStarsMax)
        {
            if (time < m_TwoStarsMax)
            {
                if (time < m_ThreeStarsMax)
                {
                    return 3;
                }
                return 2;
            }
            return 1;
        }
        return 0;
    }

    public void AddPenalty(float penalty, string msg = "PENALTY!")
    {
        PersistentPool.Resolve<Timer>().AddPenalty(penalty);
        PersistentPool.Resolve<GameUIController>().ShowMessageFlash(msg);
    }

    public void CheckPointPassed()
    {
        PersistentPool.Resolve<GameUIController>().DecreaseCheckPointCOunter();
        ActivateActualCheckPoint();
    }

    /// <summary>
    /// Activates next check point.
    /// </summary>
    private void ActivateActualCheckPoint()
    {
        // The index points at the next checkpoint to show. Once it equals the length, every
        // checkpoint has been passed and the level ends.
        if (m_CurrentCheckPointIndex == m_CheckPoints.Length)
        {
            OnCheckPointFinish();
            return;
        }
        m_CheckPoints[m_CurrentCheckPointIndex].SetActive(true);

        // After this increment, the index names the following checkpoint, which the arrow aims at.
        // For example, with 3 checkpoints, showing index 2 leaves the index at 3.
        m_CurrentCheckPointIndex++;

        PointArrowToNextCheckPoint(m_CheckPoints[m_CurrentCheckPointIndex - 1]);
    }

    /// <summary>
    /// Rotats arrow to point to next check point.
    /// </summary>
    /// <param name="currentCheckPoint"></param>
    private void PointArrowToNextCheckPoint(GameObject currentCheckPoint)
    {
        // The last checkpoint has no next one, so it receives its own transform, which CheckPoint
        // takes as the sign to hide its arrow.
        if (m_CurrentCheckPointIndex == m_CheckPoints.Length)
        {
            currentCheckPoint.SendMessage("LookAtNextCheckPoint", currentCheckPoint.transform);
        }
        else
        {
            currentCheckPoint.SendMessage("LookAtNextCheckPoint", m_CheckPoints[m_CurrentCheckPointIndex].transform);
        }
    }

    /// <summary>
    /// Starts timer.
    /// </summary>
    public void OnCountDownEnd()
    {
        PersistentPool.Resolve<EVP.VehicleStandardInput>().m_IsCarBlocked = false;
        PersistentPool.Resolve<Timer>().StartTimer();
    }

    /// <summary>
    /// Restarts timer, blocks input and starts countdown to finish screen.
    /// </summary>
    private void OnCheckPointFinish()
    {
        PersistentPool.Resolve<Timer>().StopTimer();
        PersistentPool.Resolve<EVP.VehicleStandardInput>().m_IsCarBlocked = true;
        // Invoke by method name delays the finish screen by two seconds after the timer stops.
        Invoke("ShowFinishScreen", 2f);
    }

    private void ShowFinishScreen()
    {
        PersistentPool.Resolve<GameUIController>().ShowFinishScreen();
    }
}
