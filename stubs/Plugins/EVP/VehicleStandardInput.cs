// Stand-in for the vehicle physics package's input component (an asset-store package). It moves
// nothing, as the physics is the engine's: each frame it reads the CustomInput axes into its values.
using UnityEngine;

namespace EVP
{
    public class VehicleStandardInput : MonoBehaviour
    {
        public bool m_IsCarBlocked;

        public float m_Steer;
        public float m_Throttle;
        public float m_Brake;
        public float m_Handbrake;

        void Awake()
        {
            // GameController resolves the car's input, and nothing else registers it.
            PersistentPool.Register<VehicleStandardInput>(this);
        }

        void Update()
        {
            float vertical = m_IsCarBlocked ? 0 : CustomInput.GetAxis("Vertical");
            m_Steer = m_IsCarBlocked ? 0 : CustomInput.GetAxis("Horizontal");
            m_Throttle = vertical > 0 ? vertical : 0;
            m_Brake = vertical < 0 ? -vertical : 0;
            m_Handbrake = m_IsCarBlocked ? 0 : CustomInput.GetAxis("Jump");
        }
    }
}
