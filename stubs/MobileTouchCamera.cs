// Stand-in for BitBenderGames' MobileTouchCamera (a touch-camera package): a behaviour whose static
// Instance is the one in the scene. It moves no camera, so turning dragging on or off changes nothing.
using UnityEngine;

namespace BitBenderGames
{
    public class MobileTouchCamera : MonoBehaviour
    {
        public static MobileTouchCamera Instance;

        void Awake()
        {
            Instance = this;
        }

        public void setDragMode(bool on)
        {
        }
    }
}
