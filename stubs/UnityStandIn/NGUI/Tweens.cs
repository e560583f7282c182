// Stand-in for NGUI's tweens (UITweener, TweenAlpha): the tween runs on the engine's frames over unscaled time
// and sets the alpha of the object's UIRect, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float tweenFactor;

    protected abstract void OnUpdate(float factor);

    private void Update()
    {
        tweenFactor = duration > 0f ? System.Math.Min(1f, tweenFactor + Time.unscaledDeltaTime / duration) : 1f;
        OnUpdate(tweenFactor);
        if (tweenFactor >= 1f) enabled = false;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get { UIRect rect = GetComponent<UIRect>(); return rect != null ? rect.alpha : 1f; }
        set { UIRect rect = GetComponent<UIRect>(); if (rect != null) rect.alpha = value; }
    }

    protected override void OnUpdate(float factor) => value = from + (to - from) * factor;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>();
        if (tween == null) tween = go.AddComponent<TweenAlpha>();
        tween.from = tween.value;
        tween.to = alpha;
        tween.duration = duration;
        tween.tweenFactor = 0f;
        tween.enabled = true;
        return tween;
    }
}
