// Stand-in for the UI library's tweens and EventDelegate. An enabled tween plays forward by itself from `from` to
// `to` over `duration` after `delay`, on unscaled time, while its object is active; PlayForward/PlayReverse switch
// it on in that direction. At the end the tween switches itself off and runs each handler in onFinished.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    readonly MonoBehaviour target;
    readonly string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute() { if (target) Engine.CallMethod(target, methodName, null); }
}

public abstract class UITweener : MonoBehaviour
{
    public float delay, duration = 1;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor, waited;
    int direction = 1;

    public void PlayForward() { Play(1); }
    public void PlayReverse() { Play(-1); }

    void Play(int dir)
    {
        direction = dir;
        waited = 0;
        enabled = true;
    }

    public void RemoveOnFinished(EventDelegate handler) { onFinished.Remove(handler); }

    void Update()
    {
        if (waited < delay)
        {
            waited += Time.unscaledDeltaTime;
            return;
        }
        factor = Mathf.Clamp01(factor + direction * (duration > 0 ? Time.unscaledDeltaTime / duration : 1));
        Sample(factor);
        if (factor == (direction > 0 ? 1 : 0))
        {
            enabled = false;
            // A copy, since handlers may remove themselves.
            foreach (EventDelegate handler in onFinished.ToArray()) handler.Execute();
        }
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenVolume : UITweener
{
    public float from = 1, to = 1;
    protected override void Sample(float f) { GetComponent<AudioSource>().volume = Mathf.Lerp(from, to, f); }
}

public class TweenFOV : UITweener
{
    public float from = 60, to = 60;
    protected override void Sample(float f) { GetComponent<Camera>().fieldOfView = Mathf.Lerp(from, to, f); }
}
