/*
 * Drives a loading screen. The static LoadScene records the target scene and ad flag, then
 * switches to the loading scene, where this component either loads the target asynchronously and
 * mirrors its progress or waits out keepTime before fading into the target. An optional
 * interstitial ad is shown after a delay, and loading waits for it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class Loading : MonoBehaviour
{
    public bool isAsync = true;
    public float adShowDelay = 0.5f;
    public float delayAfterShowAds = 0.5f;
    
    /// <summary>
    /// Static, so the values set by LoadScene outlive the switch into the loading scene.
    /// </summary>
    public static string loadName;
    public static bool isShowAds;
    private int progress = 0;
    public float value;
    

    public float keepTime;
    AsyncOperation async;
    
    private float totleTime;
    void Start() 
    {
        TimeManager.scale = 1f;
        totleTime = keepTime;

        if (!isShowAds)
        {
            adShowDelay = 0;
            delayAfterShowAds = 0;
        }
        
        if (isAsync)
        {
            if (isShowAds)
            {
                Invoke("ShowLoadingInterstitialAds", adShowDelay);
            }
            
            // With the defaults and ads the load starts at 0.5 + 0.5 + 0.5 = 1.5 s, and without
            // ads at 0.5 s.
            Invoke("StartLoadScene",adShowDelay + delayAfterShowAds + 0.5f);
        }
    }

    public void ShowLoadingInterstitialAds()
    {
        ShowInterstitialAds();
    }

    public static void ShowInterstitialAds()
    {
        ZallalinSDK.Instance().ShowInterstisialAdmob("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
    }

    private bool isStart = false;
    void StartLoadScene()
    {
        isStart = true;
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync(loadName);
        yield return async;
    }

    void OnGUI()
    {
    }
    public Image _fillImage;

    void Update()
    {
        if (isAsync)
        {
            // async is assigned before the coroutine's first yield, inside StartLoadScene, so it
            // is set once isStart is true.
            if (isStart)
            {
                if (_fillImage)
                {
                    _fillImage.fillAmount = async.progress;
                }

                progress = (int)(async.progress * 100);
                value = async.progress;
            }
        }
        else
        {
            if (keepTime <= 0)
            {
                FadeEffect.DoChangeScene(loadName, 0.5f, 0.2f);
            }
            else
            {
                // The ad delay counts down and shows the ad, then the post-ad delay runs, and only
                // then does keepTime count down.
                if (adShowDelay > 0 || delayAfterShowAds > 0)
                {
                    if (adShowDelay > 0)
                    {
                        adShowDelay -= Time.deltaTime;
                        if (adShowDelay <= 0)
                        {
                            ShowLoadingInterstitialAds();
                        }
                    }
                    else if (delayAfterShowAds > 0)
                    {
                        delayAfterShowAds -= Time.deltaTime;
                    }
                }
                else
                {
                    keepTime -= Time.deltaTime;
                    // For example, keepTime 2 with 1.5 left gives 0.25.
                    value = 1 - (keepTime / totleTime);
                }
            }
        }
    }

    public static void LoadScene(string sceneName,string loadingScene, bool showAds = false)
    {
        loadName = sceneName;
        isShowAds = showAds;
        ChangeScene.StartChange(loadingScene, 2f);
    }
}
