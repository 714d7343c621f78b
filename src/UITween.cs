using UnityEngine;
using DG.Tweening;

/// <summary>
/// Scales its object in (Show) or out (Hide) over showTime; every UITween of a name plays through
/// ShowTween and HideTween.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName = string.Empty;
    public float showTime = 0.3f;

    Tween playing;

    public virtual Tween Show()
    {
        transform.localScale = Vector3.zero;
        return Play(Vector3.one);
    }

    public Tween Hide()
    {
        return Play(Vector3.zero);
    }

    /// <summary>
    /// A new tween replaces the one still playing.
    /// </summary>
    Tween Play(Vector3 scale)
    {
        if (playing != null)
        {
            playing.Kill();
        }
        playing = transform.DOScale(scale, showTime);
        return playing;
    }

    public static void ShowTween(string name)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>())
        {
            if (tween.tweenName == name)
            {
                tween.Show();
            }
        }
    }

    public static void HideTween(string name)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>())
        {
            if (tween.tweenName == name)
            {
                tween.Hide();
            }
        }
    }
}
