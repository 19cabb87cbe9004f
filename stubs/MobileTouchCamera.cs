// Stand-in for BitBenderGames' MobileTouchCamera (a touch-camera package): a behaviour whose static
// Instance is the one in the scene and which keeps whether dragging is on. It moves no camera.
using UnityEngine;

namespace BitBenderGames
{
    public class MobileTouchCamera : MonoBehaviour
    {
        public static MobileTouchCamera Instance;
        public bool dragMode = true;

        void Awake()
        {
            Instance = this;
        }

        public void setDragMode(bool on)
        {
            dragMode = on;
        }
    }
}
