/*
 * Runs the rewarded-ad perk panel, which has four child panels (Pre, Prepare, Post, NoPerksLeft),
 * labels showing the remaining perk count, and Sure buttons that start an ad. The perk count and
 * boost flag are stored in RootBase.GP.Ads, and the 2x Exp and Gold multipliers are shared static
 * fields. Ads are played through a lazily created UnityAds helper, whose result callback writes
 * back into this manager through RootGame.Instance.AdsManager by setting PerksAvailable, State,
 * TimerState and WasBoost. Awake must run before State is set, because the State setter uses the
 * panel objects that Awake finds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdsManager : BaseBehaviour
{
    public enum EState
    {
        Pre = 0,
        Prepare,
        Post,
        NoPerksLeft,
    }
    public enum ETimerState
    {
        Done,
        Process,
    }

    /// <summary>
    /// Static, so every instance and any caller sees the same value; 1 means no bonus and 2 means
    /// the ad bonus is active.
    /// </summary>
    public static float ExpProfitMultiplier = 1f;
    public static float GoldProfitMultiplier = 1f;

    #region Private Properties
    private EState mState = EState.Pre;

    private GameObject preGo;
    private GameObject prepareGo;
    private GameObject postGo;
    private GameObject noPerksLeftGo;

    private string mWatchStr;
    private Text uiWatchTxt;

    private string mAvailableStr;
    private Text uiAvailableTxt;

    private string mComeBackStr;
    private Text uiComeBackTxt;

    private Text uiYouHaveTxt;

    private Text txtError;

    private Image uiSureImg;
    private Button uiSureBtn;
    private Sprite uiSureIdle;

    private Button uiPostSureBtn;
    private Sprite uiSurePressed;

    private UnityAds unityAds;

    /// <summary>
    /// Creates the helper on first use, so an instance that never shows an ad never builds one.
    /// </summary>
    private UnityAds UnityAds
    {
        get
        {
            if (unityAds == null)
            {
                unityAds = new UnityAds();
            }
            return unityAds;
        }
    }
    #endregion

    #region Public Properties
    public ETimerState mTimerState;
    public EState State
    {
        // Hides all four panels, then shows only the one matching the value, so exactly one is
        // visible afterwards. Prepare does not refresh the perk labels, because that panel only
        // shows an error text.
        set
        {
            preGo.SetActive(false);
            prepareGo.SetActive(false);
            postGo.SetActive(false);
            noPerksLeftGo.SetActive(false);
            if (value == EState.Pre)
            {
                preGo.SetActive(true);
                SetPerksAvailableText();
            }
            else if (value == EState.Prepare)
            {
                prepareGo.SetActive(true);
            }
            else if (value == EState.Post)
            {
                postGo.SetActive(true);
                SetPerksAvailableText();
            }
            else if (value == EState.NoPerksLeft)
            {
                noPerksLeftGo.SetActive(true);
                SetPerksAvailableText();
            }
            mState = value;
        }
        get { return mState; }
    }
    public ETimerState TimerState
    {
        get { return mTimerState; }
        set
        {
            mTimerState = value;
            // Process switches the advertising buttons to the in-process look. Done restores the
            // look, clears the boost, resets both multipliers to 1, sends AdsTimeIsUp and refills
            // the perks.
            if (mTimerState == ETimerState.Process)
            {
                // Only a timer at or below zero is filled, so time already added by a finished ad
                // is not overwritten; AdsTimerValue is 14400 seconds, four hours.
                if (RootGame.Instance.AdsTimer <= 0)
                {
                    RootGame.Instance.AdsTimer = Constants.AdsTimerValue;
                }
                SetProperGraphic(true);
            }
            else if (mTimerState == ETimerState.Done)
            {
                SetProperGraphic(false);
                RootGame.Instance.AdsManager.WasBoost = false;
                ExpProfitMultiplier = 1;
                GoldProfitMultiplier = 1;
				RootGame.Instance.Notify (EMessage.AdsTimeIsUp);
                ResetPerksAvailable();
            }
        }
    }

    public int PerksAvailable
    {
        get
        {
            return RootBase.GP.Ads.PerksAvailable;
        }
        set
        {
            // Negative values are ignored, so the stored count never drops below 0. A value of 0
            // is accepted and dims the Sure button, as when the last perk (1 → 0) is used.
            if (value >= 0)
            {
                SetSureImageEnabled(value > 0);
                RootBase.GP.Ads.PerksAvailable = value;
            }
        }
    }

    /// <summary>
    /// Persisted in GP.Ads, so after a reload CheckMultipliers can restore the 2x bonus from it.
    /// </summary>
    public bool WasBoost
    {
        get
        {
            return RootBase.GP.Ads.WasBoost;
        }
        set
        {
            RootBase.GP.Ads.WasBoost = value;
        }
    }

    public Sprite adDoneSpr;
    public Sprite adInProcessSpr;

    private Color adDoneClr = GameElement.HexToColor32("785602");
    private Color adInProcessClr = GameElement.HexToColor32("385309");

    private DateTime savedDateTime;

    #endregion

    #region Monobehaviour
    public override void Awake()
    {
        base.Awake();
        // Every lookup is by child name in the hierarchy, so renaming a child in the scene breaks
        // the matching reference.
        preGo = gameObject.FindInTree("Pre");
        prepareGo = gameObject.FindInTree("Prepare");
        postGo = gameObject.FindInTree("Post");
        noPerksLeftGo = gameObject.FindInTree("NoPerksLeft");

        uiWatchTxt = gameObject.FindInTree<Text>("TXT_Watch");

        uiAvailableTxt = gameObject.FindInTree<Text>("TXT_PerksAvailable");

        uiComeBackTxt = gameObject.FindInTree<Text>("TXT_ComeBack");

        uiYouHaveTxt = gameObject.FindInTree<Text>("TXT_YouHave");

        txtError = gameObject.FindInTree<Text>("TXT_Error");

        uiSureImg = gameObject.FindInTree<Image>("BTN_Sure");

        uiSureBtn = gameObject.FindInTree<Button>("BTN_Sure");

        uiPostSureBtn = gameObject.FindInTree<Button>("BTN_PostSure");

        // Keeps the button's original disabled and pressed sprites, because SetSureImageEnabled
        // later swaps them to show or hide a pressed look.
        uiSureIdle = uiSureBtn.spriteState.disabledSprite;
        uiSurePressed = uiSureBtn.spriteState.pressedSprite;

    }

    public override void Start()
    {
        base.Start();
        mWatchStr = "Watch this quick <color=#B60101FF>30 second ad</color>\nand for the next <color=#B60101FF>4 hours</color> your\nPrepper will gain an extra <color=#B60101FF>100%</color>\non all <color=#B60101FF>Gold Bar</color> and <color=#B60101FF>Skill\nBuilding Experience</color> earnings!";
        uiWatchTxt.text = mWatchStr;

        SetPerksAvailableText();

        mComeBackStr = "Come back later to keep your Perk active.";
        uiComeBackTxt.text = mComeBackStr;
    }
    #endregion

    #region Public
    /// <summary>
    /// Only raises the multipliers; when WasBoost is false it leaves them as they are instead of
    /// resetting them to 1.
    /// </summary>
    public void CheckMultipliers()
    {
        if (WasBoost)
        {
            AdsManager.ExpProfitMultiplier = 2f;
            AdsManager.GoldProfitMultiplier = 2f;
        }
    }

    public void CheckPerksReset()
    {
        // Refills only when the boost timer has run out and no perks remain; a player with perks
        // left, or with time still running, keeps the current count.
        if (RootGame.Instance.AdsTimer <= 0 && PerksAvailable == 0)
        {
            ResetPerksAvailable();
        }
    }

    private void ResetPerksAvailable()
    {
        PerksAvailable = Constants.AdsPerksInitialCount;
    }

    private void OnEnable()
    {
        // Picks the panel each time the panel is shown. The State setter does not touch the Sure
        // button, so the button is dimmed here explicitly.
        if (PerksAvailable == 0)
        {
            State = EState.NoPerksLeft;
            SetSureImageEnabled(false);
        }
        else
        {
            State = EState.Pre;
        }

    }

    private void SetPerksAvailableText()
    {
        // Writes the same count into two labels with slightly different punctuation.
        mAvailableStr = "You have <color=#B60101FF>" + PerksAvailable + "</color> more Perks available today!";
        uiAvailableTxt.text = mAvailableStr;
        uiYouHaveTxt.text = "You have <color=#B60101FF>" + PerksAvailable + "</color> more Perks available today.";
    }

    #endregion

	#region events handlers

	public override void OnProcessUI (GameObject go)
	{
		base.OnProcessUI (go);

		// While the tutorial blocks the ad buttons, every button on this panel is ignored.
		if (!Tutorial.IsWatchAdsButtonsInteractable) {
			return;
		}

		// Contains rather than equality, so any button whose name includes BTN_Advertising opens
		// the ads screen.
		if (go.name.Contains ("BTN_Advertising")) {
			RootGame.Instance.State = global::EState.Ads;
            AudioHandler.Instance.PlaySound(ESoundType.HardClick);
		} else if (go.name == "BTN_Sure" || go.name == "BTN_PostSure") {
			// All panels are hidden while the ad plays. UnityAds then brings back Post,
			// NoPerksLeft or Prepare from its result callback, or shows Prepare straight away when
			// no ad is ready.
			if (PerksAvailable > 0) {
				preGo.SetActive (false);
				prepareGo.SetActive (false);
				postGo.SetActive (false);
				noPerksLeftGo.SetActive (false);
				UnityAds.ShowRewardedAd ();
				AudioHandler.Instance.PlaySound (ESoundType.SoftClick);
			}
		} else if (go.name == "BTN_NotNow" || go.name == "BTN_Exit" || go.name == "BTN_Ok") 
        {
            // Any closing button resets the panel to Pre and returns the game to its Game state;
            // only Exit plays the hard click.
            State = EState.Pre;
            RootGame.Instance.State = global::EState.Game;

            if (go.name == "BTN_Exit")
            {
                AudioHandler.Instance.PlaySound(ESoundType.HardClick);
            }
            else
            {
                AudioHandler.Instance.PlaySound(ESoundType.SoftClick);
            }
		}
	}
    #endregion
    private void SetProperGraphic(bool enabled)
    {
        // A fresh SpriteState replaces the whole sprite set. Disabled, highlighted and pressed all
        // get the same sprite, so the three advertising buttons look the same in every
        // interaction.
        SpriteState sprState = new SpriteState();

        if (enabled)
        {
            sprState.disabledSprite = adInProcessSpr;
            sprState.highlightedSprite = adInProcessSpr;
            sprState.pressedSprite = adInProcessSpr;

            RootGame.Instance.uiAdvertisingUsualBtn.spriteState = sprState;
            RootGame.Instance.uiAdvertisingCombatBtn.spriteState = sprState;
            RootGame.Instance.uiAdvertisingUsualOfflineBtn.spriteState = sprState;

            RootGame.Instance.uiAdvertisingUsualImg.sprite = adInProcessSpr;
            RootGame.Instance.uiAdvertisingCombatImg.sprite = adInProcessSpr;
            RootGame.Instance.uiAdvertisingUsualOfflineImg.sprite = adInProcessSpr;

            RootGame.Instance.uiAdvertisingUsualTxt.color = adInProcessClr;
            RootGame.Instance.uiAdvertisingCombatTxt.color = adInProcessClr;
            RootGame.Instance.uiAdvertisingUsualOfflineTxt.color = adInProcessClr;
        }
        else
        {
            sprState.disabledSprite = adDoneSpr;
            sprState.highlightedSprite = adDoneSpr;
            sprState.pressedSprite = adDoneSpr;

            RootGame.Instance.uiAdvertisingUsualBtn.spriteState = sprState;
            RootGame.Instance.uiAdvertisingCombatBtn.spriteState = sprState;
            RootGame.Instance.uiAdvertisingUsualOfflineBtn.spriteState = sprState;

            RootGame.Instance.uiAdvertisingUsualImg.sprite = adDoneSpr;
            RootGame.Instance.uiAdvertisingCombatImg.sprite = adDoneSpr;
            RootGame.Instance.uiAdvertisingUsualOfflineImg.sprite = adDoneSpr;

            RootGame.Instance.uiAdvertisingUsualTxt.color = adDoneClr;
            RootGame.Instance.uiAdvertisingCombatTxt.color = adDoneClr;
            RootGame.Instance.uiAdvertisingUsualOfflineTxt.color = adDoneClr;
        }
    }
    private void SetSureImageEnabled(bool enabled)
    {
        // Returns quietly when the Sure image was not found, for example when the perk count is
        // set before Awake has run.
        if (uiSureImg == null)
        {
            return;
        }
        SpriteState sprState = new SpriteState();

        // BTN_Sure stays interactable even when disabled, and only shows no pressed sprite;
        // OnProcessUI still refuses it through its PerksAvailable check. BTN_PostSure is made
        // non-interactable outright.
        if (enabled)
        {
            uiSureImg.color = new Color(1, 1, 1, 1);
            sprState.pressedSprite = uiSurePressed;
        }
        else
        {
            uiSureImg.color = new Color(1, 1, 1, 0.5f);
            sprState.pressedSprite = uiSureIdle;
        }
        uiSureBtn.spriteState = sprState;
        uiPostSureBtn.interactable = enabled;
        uiPostSureBtn.image.color = new Color(1, 1, 1, enabled ? 1 : 0.5f);
    }

    public void SetAdsWatchedState(bool state, float adsWorkingTime)
    {
		
        // Only the first switch to boosted doubles the multipliers and sends AdsWatched, because
        // WasBoost is written only after this check.
        if(state)
        {
			if (!WasBoost) 
			{
				ExpProfitMultiplier = 2f;
				GoldProfitMultiplier = 2f;
				RootGame.Instance.Notify (EMessage.AdsWatched);
			}
        }
        else
        {
            ExpProfitMultiplier = 1;
            GoldProfitMultiplier = 1;
            RootGame.Instance.Notify(EMessage.AdsTimeIsUp);

        }

        WasBoost = state;

        // The time is added whatever the state. For example, a timer at 600 with adsWorkingTime
        // 14400 becomes 15000, and the notification is then rescheduled for that new total.
        RootGame.Instance.AdsTimer += adsWorkingTime;
        SetProperGraphic(state);
        UnityAds.ScheduleLocalNotification();
    }

    public void SetErrorText(string text)
    {
        txtError.text = text;

    }
}
