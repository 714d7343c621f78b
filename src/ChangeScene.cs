/// <summary>
/// Changes scene through FadeEffect, the time split between fading out and fading in.
/// </summary>
public static class ChangeScene
{
    public static void StartChange(string sceneName, float time)
    {
        FadeEffect.DoChangeScene(sceneName, time / 2, time / 2);
    }
}
