// Stand-in for the mesh exploder package: Explode breaks the object away (hides it) and reports the explosion
// finished.
using UnityEngine;

namespace Exploder
{
    public class ExploderObject : MonoBehaviour
    {
        public enum ExplosionState { ExplosionStarted, ExplosionFinished }

        public delegate void OnExplosion(float timeMS, ExplosionState state);

        public void Explode(OnExplosion callback)
        {
            callback(0, ExplosionState.ExplosionStarted);
            gameObject.SetActive(false);
            callback(0, ExplosionState.ExplosionFinished);
        }
    }
}
