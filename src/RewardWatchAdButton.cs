/*
 * A button that shows whether a rewarded video is ready and passes clicks and ad completion on to
 * assigned actions. Update polls the SDK every frame and redraws only when readiness changes, with
 * preAdStateFalg holding the state last drawn. A click runs either the available or the
 * unavailable actions, each with a plain and a button-taking form, and can show a connection
 * message. Completion arrives through the OnUnityVideoAdCompleted override, which runs the finish
 * actions.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RewardWatchAdButton : ZallalinComponent
{
    public bool adStateFlag = false;
    public Text adStateAvailableText;
    public Text adStateNoAvailableText;
    public Image adStateImage;
    public Sprite availableSprite;
    public Sprite noAvailableSprite;
    public Sprite realmoneySprite;

    public System.Action availableAction;
    public System.Action noAvailableAction;
    public System.Action finishWatchAdAction;

    public System.Action<RewardWatchAdButton> availableActionButton;
    public System.Action<RewardWatchAdButton> noAvailableActionButton;
    public System.Action<RewardWatchAdButton> finishWatchAdActionButton;

    public bool preAdStateFalg = true;

    public bool showNoVailableAdDialog = true;
    private void Awake()
    {
        // Awake draws the inspector value of adStateFlag before the first poll, and SetAdState
        // records it so that Update redraws on the first difference.
        SetAdState();
    }

    private void Update()
    {
        this.adStateFlag = ZallalinSDK.Instance().IsRewardUnityVideoAdReady();
        // Redraws happen only on change. For example, a false-to-true switch swaps the texts and
        // the sprite once, not every frame.
        if(this.preAdStateFalg != this.adStateFlag)
        {
            SetAdState();
        }
    }

    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        

        if (adStateNoAvailableText != null)
        {
            adStateNoAvailableText.gameObject.SetActive(!adStateFlag);
        }

        if (adStateAvailableText != null)
        {
            adStateAvailableText.gameObject.SetActive(adStateFlag);
        }


        if (adStateImage != null)
        {
            if (adStateFlag)
            {
                adStateImage.sprite = availableSprite;
            }
            else
            {
                adStateImage.sprite = noAvailableSprite;
            }
            // Resizes the image to the new sprite's pixel size, since the two sprites may differ
            // in size.
            adStateImage.SetNativeSize();
        }

        this.preAdStateFalg = this.adStateFlag;
    }

    public void OnClickWatchVideo()
    {
        Debug.Log("点击按钮");

        // The click uses readiness from the last Update poll.
        if (adStateFlag)
        {
            if (availableAction != null)
            {
                availableAction();
            }

            if (availableActionButton != null)
            {
                availableActionButton(this);
            }
        }
        else
        {
            if (noAvailableAction != null)
            {
                noAvailableAction();
            }

            if (noAvailableActionButton != null)
            {
                noAvailableActionButton(this);
            }
            // The message appears after the unavailable actions have run, and only when
            // showNoVailableAdDialog is set.
            if (showNoVailableAdDialog)
            {
                OnClickNoAvailableVideo();
            }
        }
    }

    public void OnClickNoAvailableVideo()
    {
        InfoWindowsCtrl.AddInfo(this.gameObject , "Please check your internet connection" , string.Empty , true , string.Empty);
    }

    public override void OnUnityVideoAdCompleted()
    {
        // The plain finish action runs before the one that takes the button.
        if(finishWatchAdAction != null)
        {
            finishWatchAdAction();
        }

        if (finishWatchAdActionButton != null)
        {
            finishWatchAdActionButton(this);
        }
    }
}
