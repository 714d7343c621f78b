/*
 * Adds a coin reward to the user's money and can animate it. If DesiredMoneyList has texts, the
 * reward is the sum of their numbers times rewardMultiple and the argument is ignored. Otherwise
 * the argument is used as the reward. With needAnimate, the texts count up over one second of
 * unscaled time, the money image moves to TargetText or grows, and the object can deactivate
 * itself at the end.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AnimRewardItem
{
}
public class RewardResponses : MonoBehaviour
{
    public bool needAnimate = false;
    public Text TargetText;
    public GameObject MoneyImage;
    public Text BonusText;
    public bool isCompleteDisactived = false;
    public List<Text> DesiredMoneyList = new List<Text>();
    public float rewardMultiple = 1f;

    void Start()
    {

        if (MoneyImage)
        {
            // The money image starts hidden and is shown only when an animated reward is given.
            hideAniMoney();
        }
    }


    public void CoinReward(int reward)
    {
        int realReward = 0;
        if (DesiredMoneyList.Count != 0)
        {
            for (int a = 0; a < DesiredMoneyList.Count; a++)
            {
                // Each parsed value is multiplied and then truncated on its own. For example,
                // texts "100" and "33" with a multiple of 1.5 give 150 + 49 = 199. The texts must
                // hold whole numbers or int.Parse throws.
                realReward = realReward + (int)(int.Parse(DesiredMoneyList[a].text) * rewardMultiple);
                Debug.Log("realReward:_______________________________________________________" + realReward);

                if (needAnimate)
                {
                    // Each text counts up by its own amount after the multiplier.
                    StartCoroutine(DoAnim(DesiredMoneyList[a], (int)(int.Parse(DesiredMoneyList[a].text) * rewardMultiple), 1f));
                }
                else
                {
                    // Without animation the text is multiplied by 1+rewardMultiple at once, as the
                    // animation adds its amount to it, and kept whole so it parses again.
                    DesiredMoneyList[a].text = ((int)(int.Parse(DesiredMoneyList[a].text)*(1 + rewardMultiple))).ToString();
                }
            }
        }
        else
        {
            realReward = reward;
        }

        // The money is added at once, before any animation, so the count-up only changes what is
        // displayed.
        Main.Sington().GetUserData().money += realReward;
        Debug.Log("Main.Sington().GetUserData().money:_______________________________________________________" + Main.Sington().GetUserData().money);
        MasterAudio.PlaySound("Buy" , 1f , null , 0 , null , false , false);
        if (needAnimate)
        {
            if(BonusText != null)
            {
                BonusText.text = "+" + realReward.ToString();
            }

            if (MoneyImage != null)
            {
                setAniMoney(true);
            }

            if (TargetText != null)
            {
                // The object deactivates only through this callback, so that needs needAnimate, a
                // TargetText and isCompleteDisactived all set.
                StartCoroutine(DoAnim(TargetText, realReward, 1f , delegate
                {
                    if (isCompleteDisactived)
                    {
                         gameObject.SetActive(false);
                    }
                }));
            }
        }
    }
    public void hideAniMoney()
    {
        setAniMoney(false);
    }

    public void setAniMoney(bool flag = false)
    {
        if (MoneyImage)
        {
            MoneyImage.SetActive(flag);
        }
    }

    public IEnumerator DoAnim(Text numberText, int increaseNum, float time , System.Action callback = null)
    {
        float timer = 0;
        // Counts up from the number shown at the start, reaching startNumber + increaseNum when
        // timer reaches time; increaseNum already holds the multiplier.
        var startNumber = int.Parse(numberText.text);
        // On the last pass the fraction is clamped to 1, so the text ends exactly at start plus
        // increaseNum. For example, 200 counting up by 225 shows 312 at half time and 425 at the
        // end.
        while (timer <= time)
        {
            // Unscaled time keeps the count-up running while Time.timeScale is 0.
            timer += Time.unscaledDeltaTime;
            float increaseLerp = Mathf.Clamp(timer / time, 0f, 1f);
            numberText.text = (startNumber + ((int)(increaseLerp * increaseNum))).ToString();
            if (TargetText && MoneyImage)
            {
                // Each frame lerps from the current position by the growing fraction, so the image
                // speeds up and lands on the target once the fraction reaches 1.
                MoneyImage.transform.GetComponent<RectTransform>().position = Vector2.Lerp(
                    MoneyImage.transform.GetComponent<RectTransform>().position, 
                    TargetText.rectTransform.position, 
                    timer / time
                    );
            }
            else if (MoneyImage)
            {
                // Without a TargetText, the image grows from scale 1 to 1.5 in place.
                MoneyImage.transform.localScale = Vector3.Lerp(Vector3.one , 1.5f * Vector3.one , timer / time);
            }
            yield return null;
        }

        // The money image is hidden after every run, including the per-text runs started from
        // CoinReward.
        hideAniMoney();
        if(callback != null)
        {
            callback();
        }
    }
}
