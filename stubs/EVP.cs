// Stand-in for the EVP vehicle physics asset: the wheel data and vehicle audio the scripts read. No vehicle physics.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public WheelData[] wheelData;
    }

    public class WheelData
    {
        public Transform transform;
        /// <summary>Radians.</summary>
        public float angularPosition;
    }

    public class VehicleAudio : MonoBehaviour { }
}
