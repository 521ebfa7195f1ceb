// Stand-in for the spline mover package: it keeps a speed, reports it and stops; it moves nothing by itself.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public float speed;

        public float getCurrentSpeed() { return speed; }

        public void Stop() { speed = 0; }
    }
}
