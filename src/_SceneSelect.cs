/*
 * Runs a scene-picker carousel: scene buttons are laid out in front, left, right and back slots,
 * and the user steps through them or unlocks locked ones. Start fills each button from the
 * SceneData keys, picks a random unlocked scene and lays out the carousel. OnLeft, OnRight and
 * every unlock path post a ChooseScene notification, and the ChooseScene handler highlights the
 * chosen button. That handler then shows either the level list or the unlock panel. nowButton is
 * shared state: the handler sets it, and coin buys, store buys and ad unlocks all act on it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using milaTor.Widget;
using DarkTonic.MasterAudio;

public class _SceneSelect : ZallalinComponent {
    /// <summary>
    /// Button i is loaded with the i-th SceneData key, so the list order decides which scene each
    /// button shows.
    /// </summary>
    public List<GameObject> sceneList;
    public _SceneButton nowButton;
    public _SceneButton oldButton;
    public Text needCoin;
    public Text needMoney;
    public LevelSelect levelSelect;
    public GameObject levels;
    public GameObject buyUnlock;
    public RewardWatchAdButton WatchADsReward;
    /// <summary>
    /// Kept in 0..Count-1 after each move; OnLeft and OnRight shift it by one before the layout
    /// runs.
    /// </summary>
    public int nowIndex;
    public Vector3 FrontPosition;
    public Vector3 FrontScale;
    public Vector3 LeftPosition;
    public Vector3 LeftScale;
    public Vector3 RightPosition;
    public Vector3 RightScale;
    public Vector3 BackPosition;
    public Vector3 BackScale;

    void Awake()
    {
        
        // Registers this component as an observer of the ChooseScene name that every path below
        // posts.
        NotificationCenter.DefaultCenter.AddObserver(this, "ChooseScene");

        if (WatchADsReward != null)
        {
            // A finished ad unlocks the current scene, and pressing the ad button starts a
            // rewarded video for that button.
            WatchADsReward.finishWatchAdAction = UnlockSceneByAd;
            WatchADsReward.availableActionButton = OnClickWatchVideo;
        }
    }
    void UnlockSceneByAd()
    {
        nowButton.data.isunlcok = true;
        Main.Sington().GetUserData().nowScene = nowButton.data.Key;
        Debug.LogError("NowButton" + nowButton.data.Key);
        // Reloading from the key refreshes the button, and posting ChooseScene then swaps the
        // unlock panel for the level list.
        nowButton.LoadData(nowButton.data.Key);
        MasterAudio.PlaySound("Buy");
        NotificationCenter.DefaultCenter.PostNotification(this.nowButton, "ChooseScene");
    }
    void OnClickWatchVideo(RewardWatchAdButton target)
    {
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(target);
    }
    void initPopPrefabs()
    {
        // Start calls this, so these three flags go back to 0 each time the screen opens.
        PlayerPrefs.SetInt("popDailyPanel_W", 0);
        PlayerPrefs.SetInt("popShopPanel_W", 0);
        PlayerPrefs.SetInt("popSettingPanel_W", 0);
    }
    // Use this for initialization
    void Start () {
        initPopPrefabs();
        var lst = Main.Sington().GetKeysBySchema("SceneData");
        for (var i = 0; i < sceneList.Count; i++) {
            // lst must hold at least sceneList.Count keys, or this indexing throws.
            sceneList[i].GetComponent<_SceneButton>().LoadData(lst[i]);
        }
        // Random.Range excludes the upper bound, so any index can be drawn. The loop ends only
        // when it draws an unlocked scene, so at least one must be unlocked.
        while(true) {
            int num = Random.Range(0, sceneList.Count);
            if (sceneList[num].GetComponent<_SceneButton>().data.isunlcok) {
                nowIndex = num;
                break;
            }
        }
        nowButton = sceneList[nowIndex].GetComponent<_SceneButton>();
        Main.Sington().GetUserData().nowScene = nowButton.data.Key;
        NotificationCenter.DefaultCenter.PostNotification(this.nowButton, "ChooseScene");
        for (var i = 0; i < sceneList.Count; i++) {
            sceneButtonIndex(i);
        }

    }

    public void OnLeft() {
        // The layout runs on the unwrapped value because sceneButtonIndex wraps it itself. With 4
        // scenes and nowIndex 0, the value -1 puts button 3 in front, 2 on the left, 0 on the
        // right and 1 at the back. The line after the loop then stores 3.
        nowIndex--;
        for (var i = 0; i < sceneList.Count; i++) {
            sceneButtonIndex(i);
        }
        nowIndex = ((nowIndex % sceneList.Count) + sceneList.Count) % sceneList.Count;
        nowButton = sceneList[nowIndex].GetComponent<_SceneButton>();
        Main.Sington().GetUserData().nowScene = nowButton.data.Key;
        NotificationCenter.DefaultCenter.PostNotification(this.nowButton, "ChooseScene");
    }
    public void OnRight() {
        nowIndex++;
        for (var i = 0; i < sceneList.Count; i++) {
            sceneButtonIndex(i);
        }
        nowIndex = ((nowIndex % sceneList.Count) + sceneList.Count) % sceneList.Count;
        nowButton = sceneList[nowIndex].GetComponent<_SceneButton>();
        Main.Sington().GetUserData().nowScene = nowButton.data.Key;
        NotificationCenter.DefaultCenter.PostNotification(this.nowButton, "ChooseScene");
    }
    void sceneButtonIndex(int index) {
        // The slots are tested in the order front, left, right. With two scenes the left and right
        // neighbours are the same button, and it takes the left slot.
        if (index == (((nowIndex % sceneList.Count) + sceneList.Count) % sceneList.Count)) {
            StartCoroutine(transformChange(sceneList[index].transform, FrontPosition, FrontScale, 0.5f));
        }
        else if (index == ((((nowIndex -1) % sceneList.Count) + sceneList.Count) % sceneList.Count)) {
            StartCoroutine(transformChange(sceneList[index].transform, LeftPosition, LeftScale, 0.5f));
        }
        else if (index == ((((nowIndex + 1) % sceneList.Count) + sceneList.Count) % sceneList.Count)){
            StartCoroutine(transformChange(sceneList[index].transform, RightPosition, RightScale, 0.5f));
        }
        else {
            StartCoroutine(transformChange(sceneList[index].transform, BackPosition, BackScale, 0.5f));
        }
    }
    IEnumerator transformChange(Transform trans, Vector3 pos, Vector3 scale, float duration) {
        float timer = 0f;
        // Each frame lerps from the current pose, not the starting one, so the motion eases out.
        // Once timer passes duration, t goes above 1, Lerp clamps it, and the last frame lands
        // exactly on the target. Unscaled time keeps it moving when timeScale is 0.
        while (timer <= duration) {
            timer += Time.unscaledDeltaTime;

            trans.localPosition = Vector3.Lerp(trans.localPosition, pos, timer / duration);
            trans.localScale = Vector3.Lerp(trans.localScale, scale, timer / duration);
            yield return null;
        }
    }
    // Update is called once per frame
    void Update () {
		
	}

    void ChooseScene(NotificationCenter.Notification note) {
        Debug.LogError("NowButtonEnter____" + nowButton.data.Key);
        // The new button comes from the notification's sender, not from nowIndex.
        nowButton = note.sender.gameObject.GetComponent<_SceneButton>();
        for (var i = 0; i < sceneList.Count; i++) {
            // All outlines are cleared first, so only the chosen button ends up highlighted.
            sceneList[i].transform.GetComponent<_SceneButton>().outLine.enabled = false;
            if (sceneList[i].transform.GetComponent<_SceneButton>().outlineExtra) {
                sceneList[i].transform.GetComponent<_SceneButton>().outlineExtra.SetActive(false);
            }
        }
        nowButton.outLine.enabled = true;
        if (nowButton.outlineExtra) {
            nowButton.outlineExtra.SetActive(true);
        }
        if (nowButton.data.isunlcok) {
            Debug.LogError("NowButton" + nowButton.data.isunlcok);
            levels.SetActive(true);
            SpecialTween st = levels.GetComponent<SpecialTween>();
            st.startCustomTweenDelay();
            buyUnlock.SetActive(false);
            UITween.HideTween(WidgetName.UnlockBuy.ToString());
            UITween.ShowTween(WidgetName.levelSelect.ToString());
            levelSelect.freshLevels();
        }
        else {
            Debug.LogError("NowButton" + nowButton.data.isunlcok);
            levels.SetActive(false);
            buyUnlock.SetActive(true);
            UITween.HideTween(WidgetName.levelSelect.ToString());
            UITween.ShowTween(WidgetName.UnlockBuy.ToString());
            needCoin.text = nowButton.needCoin;
            needMoney.text = nowButton.needMoney;
            Debug.Log(nowButton.data.usd);
            // The ad button appears only when the button's usd text equals this exact phrase;
            // every other locked scene hides it.
            if (WatchADsReward != null && nowButton.data.usd == "Watch Ad To Unlock")
            {
                Debug.Log(nowButton.data.usd == "Watch Ad To Unlock");
                WatchADsReward.gameObject.SetActive(true);
            }
            else if (WatchADsReward != null)
            {
                WatchADsReward.gameObject.SetActive(false);
            }

        }
        oldButton = nowButton;
    }

    public void OnBack() {
        Loading.LoadScene("Garage", "Loading", false);
    }
    public void OnBuy() {
        BuyYes();
    }
    public void OnBuyByRealMoney() {
        Debug.Log(nowButton.data.paykey);
        // Hands this component to the billing call; BuySucceeded repeats the unlock steps of
        // BuyYes and also calls CloseAdMobeInterstitialAllTheTime.
        ZallalinSDK.Instance().BillItem(this, nowButton.data.paykey);

    }
    public override void BuySucceeded() {
        nowButton.data.isunlcok = true;
        Main.Sington().GetUserData().nowScene = nowButton.data.Key;
        nowButton.LoadData(nowButton.data.Key);
        Debug.LogError("NowButton" + nowButton.data.Key);
        NotificationCenter.DefaultCenter.PostNotification(this.nowButton, "ChooseScene");
        MasterAudio.PlaySound("Buy");
        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
    }


    void BuyYes() {
        // Equal funds are enough: money 500 against a price of 500 unlocks the scene and leaves 0.
        if (Main.Sington().GetUserData().money >= nowButton.data.money) {
            Main.Sington().GetUserData().money -= nowButton.data.money;
            
            nowButton.data.isunlcok = true;
            Main.Sington().GetUserData().nowScene = nowButton.data.Key;
            nowButton.LoadData(nowButton.data.Key);
            Debug.LogError("NowButton" + nowButton.data.Key);
            NotificationCenter.DefaultCenter.PostNotification(this.nowButton, "ChooseScene");
            MasterAudio.PlaySound("Buy");
        }
        else {

            // Short of cash, it opens an info window and passes the name GoShop, the method below.
            InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false, string.Empty);
        }
    }
    void GoShop() {
        // Pushes the in-menu shop widget so the player can get more money.
        WidgetManager.Instance.Push(WidgetName.popShopInMenu, true, false, false, false);
    }
}
