// Stand-in for the spline mover package: it keeps a speed and reports it; Stop ends its movement, which the
// stand-in does not perform, and leaves the speed it had.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public float speed;
        public bool isMoving = true;

        public float getCurrentSpeed() { return speed; }

        public void Stop() { isMoving = false; }
    }
}
