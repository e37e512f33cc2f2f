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

// Moves a value to its target over the duration; the easing method is kept, not applied.
public class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseInOut, BounceOut }

    public Method method;
    float duration, elapsed;
    System.Action<float> sample;

    protected static T Begin<T>(GameObject go, float duration, System.Action<float> sample) where T : UITweener, new()
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.elapsed = 0;
        tween.sample = sample;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        sample(duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1);
        enabled = elapsed < duration;
    }
}

public class TweenScale : UITweener
{
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        Vector3 from = go.transform.localScale;
        return Begin<TweenScale>(go, duration, f => go.transform.localScale = from + (scale - from) * f);
    }
}

public class TweenAlpha : UITweener
{
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        UILabel label = go.GetComponent<UILabel>();
        float from = label.alpha;
        return Begin<TweenAlpha>(go, duration, f => label.alpha = Mathf.Lerp(from, alpha, f));
    }
}
