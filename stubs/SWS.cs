// Stand-in for the SWS waypoint mover: it keeps its paused state; no path following.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        internal bool paused;

        /// <summary>With seconds above 0 the mover resumes by itself after that long.</summary>
        public void Pause(float seconds = 0)
        {
            paused = true;
            if (seconds > 0) Invoke("Resume", seconds);
        }

        public void Resume() => paused = false;
    }
}
