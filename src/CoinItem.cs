/*
 * A daily reward item that switches between normal, ad-reward and claimed looks and plays a sound
 * when its reward events fire. Its claim methods start a UITween named after the day's label. They
 * hand the caller's callback to the base class only after the tween's showTime, so whatever the
 * callback does waits for the animation to end.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CoinItem : OneDayItem
{
    //例子：点击按钮，奖励播放动画

    [Header("一般奖励显示")]
    public GameObject nomalRewardShow;

    [Header("广告奖励显示")]
    public GameObject ADRewardShow;

    [Header("已经领取显示")]
    public GameObject hasGotRewardShow;

    [Header("奖励时播放的音效")]
    public AudioClip sound;
    private AudioSource getRewardsAudio;

    public Text dayText;
    public UITween nomalRewardAnim;
    public UITween ADsRewardAnim;
    private void Awake()
    {
        // Awake runs Init, so the audio source exists before any claim can call PlaySound.
        Init();
    }
    public override void Init()
    {
        base.Init();
        // The claimed look starts hidden and is shown only by SetToHasGet.
        hasGotRewardShow.SetActive(false);
        getRewardsAudio = this.gameObject.AddComponent<AudioSource>();
        getRewardsAudio.clip = sound;
        getRewardsAudio.loop = false;
        // The clip does not play when the source wakes and only plays through PlaySound.
        getRewardsAudio.playOnAwake = false;
    }

    public override void GetNomalReward(System.Action callBack = null)
    {
        SetTodayChoosed();
        var showTime = this.nomalRewardAnim.showTime;
        // SetTodayChoosed has just set the label, so the tween is named "Today".
        this.nomalRewardAnim.tweenName = this.dayText.text;
        this.nomalRewardAnim.Show();
        DOVirtual.DelayedCall(showTime , delegate
        {
            base.GetNomalReward(callBack);
        });
    }

    public override void GetADsReward(System.Action callBack = null)
    {
        var showTime = ADsRewardAnim.showTime;
        ADsRewardAnim.tweenName = this.dayText.text;
        ADsRewardAnim.Show();
        // The base method runs the callback, so the caller's follow-up waits showTime seconds. For
        // example, with showTime 0.8 the reward events fire 0.8 s after the click.
        DOVirtual.DelayedCall(showTime , delegate
        {
            base.GetNomalReward(callBack);
        });
    }

    public override void SetWatchAds()
    {
        base.SetWatchAds();
        // Swaps the normal-reward look for the ad-reward look once the normal claim is taken.
        nomalRewardShow.SetActive(false);
        ADRewardShow.SetActive(true);
    }

    public override void SetToHasGet()
    {
        base.SetToHasGet();
        ADRewardShow.SetActive(false);
        hasGotRewardShow.SetActive(true);
    }

    public override void SetTodayChoosed()
    {
        base.SetTodayChoosed();
        dayText.text = "Today";
    }
    public override void InvokeRewardEvent(bool nomalReward = true, bool watchAdsReward = false)
    {
        base.InvokeRewardEvent(nomalReward, watchAdsReward);
        // The sound plays after the base class has fired the UnityEvents.
        PlaySound();
    }
    public void PlaySound()
    {
        getRewardsAudio.Play();
    }
}
