using UnityEngine;

/// <summary>
/// Cone script controlling cone logic.
/// </summary>
public class Cone : MonoBehaviour
{

    [SerializeField]
    private LayerMask m_CarLayer;
    [SerializeField]
    private float m_PenaltyAmount;

	// Use this for initialization
	void Start ()
    {
	
	}

    /// <summary>
    /// When car hits cone.
    /// </summary>
    /// <param name="col">Contact info.</param>
    private void OnCollisionEnter(Collision col)
    {
        // Tests the collider's layer bit against the mask.
        if ((1 << col.collider.gameObject.layer & m_CarLayer.value) != 0)
        {
            PersistentPool.Resolve<AudioController>().PlayCheckPointFail();
            PersistentPool.Resolve<GameController>().AddPenalty(m_PenaltyAmount);

            // Removes only this component, so the cone stays in the scene but cannot add a second
            // penalty.
            Destroy(this);
        }
    }
}
