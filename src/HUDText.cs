using UnityEngine;
using System.Collections;

/// <summary>
/// A beast's HUD: its hp bar, and short texts that stay a while, then fade and go away.
/// </summary>
public class HUDText : MonoBehaviour
{
    public Enemy enemy;
    public UISlider hpBar;
    public float fadeTime = 1.0f;

    void Start()
    {
        enemy.SetHUDText(this);
    }

    public void ShowHP(float hp)
    {
        hpBar.gameObject.SetActive(true);
        hpBar.sliderValue = hp;
    }

    public void Add(string text, Color color, float stay)
    {
        UILabel label = new GameObject(text).AddComponent<UILabel>();
        label.transform.parent = transform;
        label.text = text;
        label.color = color;

        StartCoroutine(FadeOut(label, stay));
    }

    IEnumerator FadeOut(UILabel label, float stay)
    {
        yield return new WaitForSeconds(stay);

        TweenAlpha.Begin(label.gameObject, fadeTime, 0.0f);
        yield return new WaitForSeconds(fadeTime);

        Destroy(label.gameObject);
    }
}
