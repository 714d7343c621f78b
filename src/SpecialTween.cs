using DG.Tweening;

/// <summary>
/// A UITween that can also show after a delay.
/// </summary>
public class SpecialTween : UITween
{
    public float delay = 0.2f;

    public void startCustomTweenDelay()
    {
        DOVirtual.DelayedCall(delay, () => Show());
    }
}
