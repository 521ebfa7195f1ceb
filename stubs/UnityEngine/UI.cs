// Stand-in for the engine's UI components (UnityEngine.UI): they hold their values and draw nothing.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    /// <summary>The value stays between 0 and maxValue, as the engine keeps it.</summary>
    public class Slider : MonoBehaviour
    {
        float _max = 1, _value;
        public float maxValue { get { return _max; } set { _max = value; this.value = _value; } }
        public float value { get { return _value; } set { _value = Mathf.Clamp(value, 0, _max); } }
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
        public Sprite overrideSprite;
        float fadeFrom = 1, fadeTo = 1, fadeTime, fadeDuration;
        bool fadeUnscaled;

        /// <summary>The alpha that CrossFadeAlpha has reached.</summary>
        public float alpha { get { return fadeDuration <= 0 ? fadeTo : Mathf.Lerp(fadeFrom, fadeTo, fadeTime / fadeDuration); } }

        public void CrossFadeAlpha(float target, float duration, bool ignoreTimeScale)
        {
            fadeFrom = alpha;
            fadeTo = target;
            fadeTime = 0;
            fadeDuration = duration;
            fadeUnscaled = ignoreTimeScale;
        }

        void Update() { fadeTime += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime; }
    }
}
