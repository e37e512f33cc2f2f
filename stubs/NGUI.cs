// Stand-in for the NGUI UI library: the widgets and tweens the game calls, with nothing drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public float alpha = 1;
    public Color color = Color.white;
}

public class UISlider : MonoBehaviour
{
    public float sliderValue = 1;
}

/// <summary>Moves a value from where it was to a target over the duration, then disables itself; the easing method is kept, not applied.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseInOut, BounceOut }

    public Method method;
    public float duration;
    float elapsed;

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.elapsed = 0;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float factor = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        Sample(factor);
        if (factor >= 1) enabled = false;
    }

    protected abstract void Sample(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from, to;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return tween;
    }

    protected override void Sample(float factor) { transform.localScale = from + (to - from) * factor; }
}

public class TweenAlpha : UITweener
{
    public float from, to;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        tween.from = go.GetComponent<UILabel>().alpha;
        tween.to = alpha;
        return tween;
    }

    protected override void Sample(float factor) { GetComponent<UILabel>().alpha = Mathf.Lerp(from, to, factor); }
}
