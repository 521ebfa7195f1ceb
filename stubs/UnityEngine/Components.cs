// Stand-ins for the engine's built-in components and assets. They hold their values; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, where Play switches the Animator to the given
        /// state.
        /// </summary>
        public void Play(int stateNameHash) { }
    }

    public class Animation : Behaviour { }

    public class AudioClip : Object { }
    public class Texture : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Here isPlaying stays true until Stop is called and nothing is heard, while Unity clears
        /// it when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The screen size is fixed at 800 by 600 in this stub, while Unity's pixelWidth and
        /// pixelHeight follow the screen and the camera's viewport.
        /// </summary>
        const int pixelWidth = 800, pixelHeight = 600;
        public float farClipPlane = 1000, fieldOfView = 60;

        /// <summary>The old name of farClipPlane.</summary>
        public float far { get { return farClipPlane; } set { farClipPlane = value; } }

        /// <summary>The enabled camera, on an active object, tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam && cam.enabled) return cam;
                }
                return null;
            }
        }

        /// <summary>A plain pinhole ray through the screen point, the screen being 800 by 600 pixels.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 local = new Vector3((position.x - pixelWidth / 2f) / (pixelHeight / 2f) * h,
                                        (position.y - pixelHeight / 2f) / (pixelHeight / 2f) * h, 1);
            return new Ray(transform.position, transform.TransformDirection(local));
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero; }
    }

    public class Renderer : Behaviour
    {
        public Material[] materials = { new Material() };
    }

    public class ParticleEmitter : Behaviour
    {
        public bool emit = true;
    }
}

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
