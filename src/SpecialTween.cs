using DG.Tweening;
using UnityEngine;

/// <summary>
/// A UITween that can also show after a delay; while it waits, shows by name pass it by.
/// </summary>
public class SpecialTween : UITween
{
    public float delay = 0.2f;

    bool waiting;

    public void startCustomTweenDelay()
    {
        waiting = true;
        transform.localScale = Vector3.zero;
        DOVirtual.DelayedCall(delay, () =>
        {
            waiting = false;
            Show();
        });
    }

    public override Tween Show()
    {
        return waiting ? null : base.Show();
    }
}
