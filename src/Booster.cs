/*
 * A purchasable, levelled power-up of one of five kinds, together with the UI that shows its
 * price, level and timer. The constructor sets price and timings per type. Start subscribes to
 * game messages, binds the UI in Init, then restores the state from the offline time. Activate
 * starts a coroutine on BoostersManager that either fires one delayed shot or sets a static
 * multiplier for mDuration seconds, while Update moves the state from On to Cooldown to Off and
 * fills the frame image. LevelUp buys a level and raises the price, and Disable returns the
 * booster to unowned at its initial price.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Booster : GameElement
{
	public enum EType
	{
		Deadshot,
		SmokinBarrell,
		FocusStrike,
		QuickFire,
		Wetwork
	}

	public enum EState
	{
		Disabled, // Not owned
		Off,
		On,
		Cooldown
	}

	/// <summary>
	/// Writes mPrice and mLevel directly rather than through Price and Level, because those setters
	/// update text components that are only looked up in Init. Deadshot gets a delay and no
	/// duration. The other types get a duration and keep mDelay at 0. Any field a branch does not
	/// set stays 0.
	/// </summary>
	public Booster(EType type)
	{
		Type = type;

		if (Type == EType.Deadshot)
		{
			mPrice = 2.78 * GetAmountFromPrefix("k");
			
			mDelay = 1.6f;
			mCooldown = 600f;
			mCoolDownRefreshPrice = 20f;
		}
		else if (Type == EType.SmokinBarrell)
		{
			mPrice = 103.73 * GetAmountFromPrefix("k");
			
			mDuration = 15f;
			mCooldown = 1800f;
			mCoolDownRefreshPrice = 20f;
		}
		else if (Type == EType.FocusStrike)
		{
			mPrice = 143.46 * GetAmountFromPrefix("m");
			
			mDuration = 30f;
			mCooldown = 1800f;
			mCoolDownRefreshPrice = 29f;
		}
		else if (Type == EType.QuickFire)
		{
			mPrice = 198.43 * GetAmountFromPrefix("b");
			
			mDuration = 30f;
			mCooldown = 1800f;
			mCoolDownRefreshPrice = 29f;
		}
		else if (Type == EType.Wetwork)
		{
			mPrice = 274.44 * GetAmountFromPrefix("t");

			mDuration = 30f;
			mCooldown = 3600f;
			mCoolDownRefreshPrice = 35f;
		}

		mLevel = 0;

		// Kept so Disable can return the price to its starting value after levels have raised it.
		initialPrice = mPrice;
	}

	#region Main methods

	/// <summary>
	/// Init must run before UpdateStateAfterGameLaunched, because the state methods write to the UI
	/// references that Init fills in.
	/// </summary>
	public override void Start()
	{
		base.Start();

		RootGame.Instance.OnAction += HandleOnAction;
		Init();

		UpdateStateAfterGameLaunched();
	}

	/// <summary>
	/// Finds each UI object by a name built from the type, for example "BTN_Deadshot" and
	/// "IMG_DeadshotIconFrame" under uiBoostersGo, and "BTN_BoosterDeadshotBuy" under boostersGo.
	/// </summary>
	public override void Init()
	{
		var uiBoostersGo = RootGame.Instance.uiBoostersGo;
		var boostersGo = RootGame.Instance.boostersGo;
		
		uiBoosterBtn = uiBoostersGo.FindInTree<Button>("BTN_" + Type.ToString());
		uiBoosterFrameImgBGRectTransform = uiBoosterBtn.gameObject.FindInTree<RectTransform>("IMG_" +Type.ToString () + "IconFrameBackground");
		uiBoosterFrameImg = uiBoosterBtn.gameObject.FindInTree<Image> ("IMG_" + Type.ToString() + "IconFrame");
		uiBoosterFrameImgRectTransform = uiBoosterFrameImg.GetComponent<RectTransform>();
		uiBoosterIconEmptyImg = uiBoosterBtn.gameObject.FindInTree<Image>("IMG_" + Type.ToString() + "IconEmpty");
		uiBoosterIconFilledImg = uiBoosterBtn.gameObject.FindInTree<Image>("IMG_" + Type.ToString() + "IconFilled");

		uiBoosterBuyBtn = boostersGo.FindInTree<Button>("BTN_Booster" + Type.ToString() + "Buy");
		uiBoosterBuyImg = uiBoosterBuyBtn.GetComponent<Image>();
		txtBuyCost = uiBoosterBuyBtn.gameObject.FindInTree<Text>("TXT_BuyCost");
		txtBuyCost.text = ChangeResourceAmountFormat(mPrice);
		
		uiLeveltxt = boostersGo.FindInTree<Text>("TXT_Booster" + Type.ToString() + "Level");
		uiLeveltxt.text = "LEVEL " + NextLevel;
	}

	/// <summary>
	/// A gold change or any booster's level-up checks again whether this booster's buy button is
	/// affordable. SmokinBarrell hides its filled icon while the depot's HeroGoingNuts effect runs.
	/// It shows the icon again when that effect ends, unless the booster is unowned or cooling
	/// down.
	/// </summary>
	private void HandleOnAction(object sender, GameActionArgs e)
	{
		if (e.Message == EMessage.CurrencyGoldChanged || e.Message == EMessage.BoosterLeveledUp)
		{
			SetButtonsTextures();
		}
		else if (e.Message == EMessage.DepotBoostersRefreshPurchased)
		{
			Refresh();
		}
		else if (e.Message == EMessage.DepotHeroGoingNutsPurchased)
		{
			if (mType == EType.SmokinBarrell && mState != EState.Disabled)
			{
				uiBoosterIconFilledImg.enabled = false;
			}
		}
		else if (e.Message == EMessage.DepotHeroGoingNutsWorkDone)
		{
			if (mType == EType.SmokinBarrell && mState != EState.Disabled && mState != EState.Cooldown)
			{
				uiBoosterIconFilledImg.enabled = true;
			}
		}
	}

	private void SetButtonsTextures()
	{
		SpriteState btnSpriteState = new SpriteState();
		
		// Compares against the current Price, so each LevelUp that raises the price can switch the
		// button to its disabled look.
		if (RootGame.Instance.Gold >= Price)
		{
			RootGame.Instance.SetBtnEnableTexture(ref btnSpriteState, uiBoosterBuyImg, RootGame.Instance.sprSkillBuyIdle, RootGame.Instance.sprSkillBuyPressed);
		}
		else
		{
			RootGame.Instance.SetBtnDisableTexture(ref btnSpriteState, uiBoosterBuyImg, RootGame.Instance.sprSkillBuyDisabled);
		}
		
		uiBoosterBuyBtn.spriteState = btnSpriteState;
	}

	/// <summary>
	/// For an owned booster that was On or in Cooldown, the saved times decide the outcome. If the
	/// offline time is shorter than the remaining active window, the effect is not resumed and a
	/// cooldown with the whole saved cooldownTimeLeft begins. Otherwise the offline time is taken
	/// off the cooldown. Example: cooldownTimeLeft 600 and offline 300 give a cooldown with 300
	/// seconds left, while offline 700 ends in Off.
	/// </summary>
	public void UpdateStateAfterGameLaunched()
	{
		var offlineTime = RootGame.Instance.OfflineTime;
	
		if (!isOwned)
		{
			Disable();
		}
		else if (State != EState.Off)
		{
			if (offlineTime < durationTimeLeft)
			{
				ActivateCooldown(cooldownTimeLeft);
			}
			else if (offlineTime < cooldownTimeLeft)
			{
				ActivateCooldown(cooldownTimeLeft - offlineTime);
			}
			else 
			{
				Deactivate();
			}
		}
		else
		{
			Deactivate();
		}
	}
		
	/// <summary>
	/// Only a booster in Cooldown is advanced by the offline time; every other state is left as it
	/// is.
	/// </summary>
	public void UpdateStateAfterGameRestored()
	{
		var offlineTime = RootGame.Instance.OfflineTime;
		
		if (State == EState.Cooldown)
		{
			if (offlineTime < cooldownTimeLeft)
			{
				ActivateCooldown(cooldownTimeLeft - offlineTime);
			}
			else 
			{
				Deactivate();
			}
		}
	}

	private void ResetTimeLeft()
	{
		// The active window covers the delay plus the duration: 1.6 + 0 = 1.6 s for Deadshot, and
		// 0 + 30 = 30 s for FocusStrike.
		durationTimeLeft = mDelay + mDuration;
		cooldownTimeLeft = mCooldown;
	}

	public void Activate()
	{
		ResetTimeLeft();

		if (Type == EType.Deadshot)
		{
			RootGame.BoostersManager.StartCoroutine (ExecuteDeadshot (mDelay));
		}
		else if (Type == EType.SmokinBarrell)
		{
			// Unless the hero attacks manually, SmokinBarrell returns here with its state
			// unchanged, although ResetTimeLeft has already run.
			if (RootGame.Instance.Hero.AttackType != Hero.EAttackType.Manual)
			{
				return;
			}
			
			RootGame.BoostersManager.StartCoroutine (ExecuteSmokinBarrell ());
		}
		else if (Type == EType.FocusStrike)
		{
			RootGame.BoostersManager.StartCoroutine (ExecuteFocusStrike ());
		}
		else if (Type == EType.QuickFire)
		{
			RootGame.BoostersManager.StartCoroutine (ExecuteQuickFire ());
		}
		else if (Type == EType.Wetwork)
		{
			RootGame.BoostersManager.StartCoroutine (ExecuteWetwork ());
		}

		// The frame starts empty, and Update fills it to 1 over the active window.
		uiBoosterFrameImg.fillAmount = 0f;
		State = EState.On;
		
		Debug.LogFormat ("<b>{0}</b> booster activated.", Type);
	}

	private void Deactivate()
	{
		ResetTimeLeft();
		
		uiBoosterIconFilledImg.enabled = true;
		uiBoosterFrameImg.fillAmount = 1f;
		State = EState.Off;
	}

	/// <summary>
	/// Clears ownership and puts every visual back to its default. Level 0 makes the text read
	/// "LEVEL 1", and restoring the price also rewrites the cost text.
	/// </summary>
	private void Disable()
	{
		ResetTimeLeft();
		SetBoosterButtonState(false);
		
		isOwned = false;
		uiBoosterIconFilledImg.fillAmount = 1f;
		uiBoosterFrameImgRectTransform.rotation = Quaternion.identity;
		uiBoosterIconFilledImg.enabled = true;
		uiBoosterFrameImgBGRectTransform.rotation = Quaternion.identity;
		uiBoosterFrameImg.fillAmount = 1f;
		Level = 0;
		Price = initialPrice;
		State = EState.Disabled;
	}

	private void ActivateCooldown(float timeLeft)
	{
		uiBoosterIconFilledImg.enabled = false;
		// The fill shows the elapsed share of the cooldown when coming from On or Cooldown.
		// Example: mCooldown 600 and timeLeft 150 give (600 - 150) / 600 = 0.75. From any other
		// state the fill is 0.
		uiBoosterFrameImg.fillAmount = (State == EState.Cooldown || State == EState.On) ? (mCooldown - timeLeft) / mCooldown : 0;
		cooldownTimeLeft = timeLeft;

		State = EState.Cooldown;
	}

	#endregion

	#region Execute types

	private IEnumerator ExecuteDeadshot(float delay)
	{
		// The damage grows with level: at level 1 the multiplier is 70 * 2 = 140 times the hero's
		// non-critical damage. DeadshotDamage is static, so it is shared by every instance.
		var deadshotMultiplier = 70f * (1 + mLevel);
		DeadshotDamage = RootGame.Instance.Hero.NonCriticalDamage * deadshotMultiplier;
		AudioHandler.Instance.PlaySound(ESoundType.DeadshotCharging, 2f);
		RootGame.Instance.Notify(EMessage.BoosterActivated);
		RootGame.Instance.Notify(EMessage.BoosterDeadshotActivated);
		
		// After the charging delay, one attack is sent with the stored damage and the critical
		// flag set, and then the damage goes back to 0.
		yield return new WaitForSeconds(delay);
		
		AudioHandler.Instance.PlaySound(ESoundType.Deadshot, 3f);
		var isCriticalShot = true;
		RootGame.Instance.Notify(EMessage.HeroAttack, DeadshotDamage, isCriticalShot);
		RootGame.Instance.Notify(EMessage.BoosterDeactivated);
		RootGame.Instance.Notify(EMessage.BoosterDeadshotDeactivated);
		DeadshotDamage = 0;
	}

	public static float heroSmokinBarrellTapDamageMultiplier = 1f; // X bonus per Tap

	private IEnumerator ExecuteSmokinBarrell()
	{
		// At level 1 the multiplier is 2 * 1 = 2, and at level 3 it is 6. It goes back to 1 when
		// the duration ends.
		heroSmokinBarrellTapDamageMultiplier = 2f * mLevel;
		AudioHandler.Instance.PlaySFX(ESoundType.BoosterCharging, 1f, 0.75f, 1.25f);
		RootGame.Instance.Notify(EMessage.BoosterActivated);
		RootGame.Instance.Notify(EMessage.BoosterSmokinBarrellActivated);
		
		yield return new WaitForSeconds(mDuration);
		
		heroSmokinBarrellTapDamageMultiplier = 1f;
		RootGame.Instance.Notify(EMessage.BoosterDeactivated);
		RootGame.Instance.Notify(EMessage.BoosterSmokinBarrellDeactivated);
	}

	public static float heroFocusStrikeCriticalChance; // 0.0f - 1.0f

	private IEnumerator ExecuteFocusStrike()
	{
		// At level 1 the chance is 0.03 + 0.14 = 0.17, and it goes back to 0 after the duration.
		heroFocusStrikeCriticalChance = 0.03f * mLevel + 0.14f;
		AudioHandler.Instance.PlaySound(ESoundType.FocusStrike, 1f);
		RootGame.Instance.Notify(EMessage.BoosterActivated);
		RootGame.Instance.Notify(EMessage.BoosterFocusStrikeActivated);
		
		yield return new WaitForSeconds(mDuration);
		
		heroFocusStrikeCriticalChance = 0f;
		RootGame.Instance.Notify(EMessage.BoosterDeactivated);
		RootGame.Instance.Notify(EMessage.BoosterFocusStrikeDeactivated);
	}

	public static float partnersQuickFireDamageMultiplier = 1f;

	private IEnumerator ExecuteQuickFire()
	{
		// At level 1 the multiplier is 0.5 + 1.5 = 2.0 for the partners' damage, and it goes back
		// to 1 afterwards.
		partnersQuickFireDamageMultiplier = 0.5f * mLevel + 1.5f;
		AudioHandler.Instance.PlaySound(ESoundType.QuickFire, 1f);
		RootGame.Instance.Notify(EMessage.BoosterActivated);
		RootGame.Instance.Notify(EMessage.BoosterQuickFireActivated);
		
		yield return new WaitForSeconds(mDuration);
		
		partnersQuickFireDamageMultiplier = 1f;
		RootGame.Instance.Notify(EMessage.BoosterDeactivated);
		RootGame.Instance.Notify(EMessage.BoosterQuickFireDeactivated);
	}

	public static float heroWetworkTapDamageMultiplier = 1f;

	private IEnumerator ExecuteWetwork()
	{
		// At level 1 the multiplier is 0.3 + 0.4 + 1 = 1.7, and it goes back to 1 afterwards.
		heroWetworkTapDamageMultiplier =  0.3f * mLevel + 0.4f + 1f;
		AudioHandler.Instance.PlaySound(ESoundType.Wetwork, 1f);
		RootGame.Instance.Notify(EMessage.BoosterActivated);
		RootGame.Instance.Notify(EMessage.BoosterWetworkActivated);
		
		yield return new WaitForSeconds(mDuration);
		
		heroWetworkTapDamageMultiplier = 1f;
		RootGame.Instance.Notify(EMessage.BoosterDeactivated);
		RootGame.Instance.Notify(EMessage.BoosterWetworkDeactivated);
	}

	#endregion

	#region Updates

	public override void Update()
	{
		base.Update();
		
		if (State == EState.On)
		{
			durationTimeLeft -= Time.deltaTime;
			
			// Deadshot fills over its delay because its mDuration is 0. The step deltaTime /
			// fillTime takes the fill from 0 to 1 in fillTime seconds.
			var fillTime = Type == EType.Deadshot ? mDelay : mDuration;
			uiBoosterFrameImg.fillAmount = Mathf.MoveTowards (uiBoosterFrameImg.fillAmount, 1f, Time.deltaTime / fillTime);
		
			if (durationTimeLeft <= 0)
			{
				// State is still On at this call, so ActivateCooldown(mCooldown) computes a fill
				// of (mCooldown - mCooldown) / mCooldown = 0, and the cooldown ring starts empty.
				ActivateCooldown(mCooldown);
			}
		}
		else if (State == EState.Cooldown)
		{
			cooldownTimeLeft -= Time.deltaTime;
			
			uiBoosterFrameImgBGRectTransform.rotation = Quaternion.identity;	
			// The fill rises by deltaTime / mCooldown each frame, so it reaches 1 just as
			// cooldownTimeLeft runs out.
			uiBoosterFrameImg.fillAmount = Mathf.MoveTowards (uiBoosterFrameImg.fillAmount, 1f, Time.deltaTime / mCooldown);
			
			if (cooldownTimeLeft <= 0)
			{
				uiBoosterIconFilledImg.enabled = true;
				uiBoosterIconFilledImg.fillAmount = 1f;
				Deactivate();
			}
		}
	}

	#endregion

	public override void Reset()
	{
		base.Reset();
		
		Disable();
	}
	
	/// <summary>
	/// Puts every shared static multiplier back to its neutral value. Stopping all coroutines on
	/// BoostersManager also cancels every running booster effect, including their pending
	/// Deactivated notifications and a Deadshot shot still waiting on its delay.
	/// </summary>
	public static void ResetMultipliers()
	{
		heroFocusStrikeCriticalChance = 0f;
		heroSmokinBarrellTapDamageMultiplier = 1f;
		heroWetworkTapDamageMultiplier = 1f;
		partnersQuickFireDamageMultiplier = 1f;

		RootGame.BoostersManager.StopAllCoroutines ();
	}

	#region Buttons

	/// <summary>
	/// Enabled uses the enabled sprite for the frame and for the highlighted and disabled states,
	/// and the pressed sprite for pressed. Disabled puts the disabled sprite on everything and
	/// hides the filled icon object.
	/// </summary>
	public void SetBoosterButtonState(bool enabled)
	{	
		SpriteState btnSpriteState = new SpriteState();
		
		if (enabled)
		{
			uiBoosterFrameImg.sprite = btnSpriteState.highlightedSprite = btnSpriteState.disabledSprite = BoosterInfo.Instance.uiEnabledSpr;
			btnSpriteState.pressedSprite = BoosterInfo.Instance.uiPressedSpr;
			uiBoosterIconFilledImg.gameObject.SetActive(true);
		}
		else
		{
			uiBoosterFrameImg.sprite = btnSpriteState.pressedSprite = btnSpriteState.highlightedSprite = btnSpriteState.disabledSprite = BoosterInfo.Instance.uiDisabledSpr;
			uiBoosterIconFilledImg.gameObject.SetActive(false);
		}

		uiBoosterBtn.spriteState = btnSpriteState;
	}

	/// <summary>
	/// Only a booster in Cooldown is affected: it returns at once to Off with a full frame and a
	/// visible icon.
	/// </summary>
	void Refresh()
	{
		if (State == EState.Cooldown)
		{
			Deactivate();
			
			uiBoosterIconFilledImg.fillAmount = 1f;
			uiBoosterFrameImgRectTransform.rotation = Quaternion.identity;
			uiBoosterIconFilledImg.enabled = true;
			uiBoosterFrameImgBGRectTransform.rotation = Quaternion.identity;
			uiBoosterFrameImg.fillAmount = 1f;
		}
	}

	/// <summary>
	/// Takes the current Price from Gold with no affordability check here, then raises the price by
	/// Constants.BoosterPriceIncreaseValue. A booster that is not On becomes Off, so a level-up
	/// during Cooldown makes it usable at once. A running effect keeps the multiplier it was
	/// started with.
	/// </summary>
	public void LevelUp()
	{
		RootGame.Instance.Gold -= Price;
		isOwned = true;
		SetBoosterButtonState(true);
		
		uiBoosterIconFilledImg.fillAmount = 1f;
		Level += 1;
		Price *= Constants.BoosterPriceIncreaseValue;
		
		if (State != EState.On)
		{
			State = EState.Off;
			uiBoosterFrameImg.fillAmount = 1f;
			uiBoosterIconFilledImg.enabled = true;
		}
		
		// Every subscribed booster receives this message and rechecks its buy button against Gold.
		RootGame.Instance.Notify(EMessage.BoosterLeveledUp);
	}
	#endregion

	#region Properties

	[SerializeField]
	private EType mType;
	public EType Type
	{
		get
		{
			return mType;
		}
		set
		{
			mType = value;
		}
	}

	[SerializeField]
	private EState mState;
	public EState State
	{
		get
		{
			return mState;
		}
		set
		{
			mState = value;
		}
	}

	[SerializeField]
	private double mPrice;
	public double Price
	{
		get
		{
			return mPrice;
		}
		// The setter writes to txtBuyCost, so it can only be used after Init.
		set
		{
			mPrice = value;
			txtBuyCost.text = ChangeResourceAmountFormat(mPrice);
		}
	}

	/// <summary>
	/// Set by LevelUp and cleared by Disable. UpdateStateAfterGameLaunched uses it to choose
	/// between disabling the booster and restoring it.
	/// </summary>
	[SerializeField]
	public bool isOwned;

	public static double DeadshotDamage { get; private set; }

	[SerializeField]
	private float mCooldown;

	private float mCoolDownRefreshPrice;
	[SerializeField]
	private int mLevel;
	public int Level
	{
		get
		{
			return mLevel;
		}
		// Shows NextLevel, so a stored level of 2 is displayed as "LEVEL 3".
		set
		{
			mLevel = value;
			uiLeveltxt.text = "LEVEL " + NextLevel;
		}
	}
	public int NextLevel
	{
		get
		{
			return Level + 1;
		}
	}
	[SerializeField]
	private float mDelay;
	public float Delay
	{
		get
		{
			return mDelay;
		}
		set
		{
			mDelay = value;
		}
	}

	[SerializeField]
	private float mDuration;
	public float Duration
	{
		get
		{
			return mDuration;
		}
		set
		{
			mDuration = value;
		}
	}

	public float Cooldown
	{
		get
		{
			return mCooldown;
		}
		set
		{
			mCooldown = value;
		}
	}

	public float CooldownRefreshPrice
	{
		get
		{
			return mCoolDownRefreshPrice;
		}
		set
		{
			mCoolDownRefreshPrice = value;
		}
	}

	/// <summary>
	/// These UI references are not serialized. Init rebuilds them by name on each Start.
	/// </summary>
	[System.NonSerialized]
	private Text uiLeveltxt;
	[System.NonSerialized]
	private Image uiBoosterFrameImg;
	[System.NonSerialized]
	private RectTransform uiBoosterFrameImgRectTransform;
	[System.NonSerialized]
	private RectTransform uiBoosterFrameImgBGRectTransform;
	[System.NonSerialized]
	private Button uiBoosterBtn;
	[System.NonSerialized]
	public Button uiBoosterBuyBtn;
	[System.NonSerialized]
	public Image uiBoosterBuyImg;
	[System.NonSerialized]
	public Image uiBoosterIconEmptyImg;
	[System.NonSerialized]
	public Image uiBoosterIconFilledImg;
	[System.NonSerialized]
	private Text txtBuyCost;

	/// <summary>
	/// These hold the seconds left in the active window and in the cooldown. ResetTimeLeft refills
	/// them, Update counts them down, and the launch and restore methods read them.
	/// </summary>
	private float durationTimeLeft, cooldownTimeLeft;
	private double initialPrice;

	#endregion
}
