/*
 * Models one purchasable skill: its price curve, learning cycle, exp yield and button visuals.
 * Each purchase raises the owned count that multiplies the exp paid per cycle. LearningCoroutine,
 * run on SkillsManager, counts down LearningTime and chains another cycle while the paired trainer
 * is owned. Bulk prices are cached in mBuyInBulkCount and mBuyInBulkCost, and are refreshed when
 * RootGame's OnAction reports an exp change, a bulk-mode change or another skill's purchase. Init
 * must run before Update or any purchase, because it binds the animator, trainer and trophy.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[Serializable]
public class Skill : GameElement
{
	private enum EEmissionState
	{
		None,
		Play
	}

	public enum EState
	{
		Off,
		On
	}

	public enum EType
	{
		ShelterBuilding,
		Foraging,
		WaterFiltration,
		FireMaking,
		Hunting,
		FirstAid,
		LandOrienteering,
		WeaponMaking,
		Bartering,
		VehicleRepair,
		MentalStrength,
		MarineNavigation,
		Language,
		Leadership
	}

	public EType Type { get; private set; }

	public EState State { get; private set; }

    public bool isLearning;

	private int mPurchasedForExpCount;
	private int mPurchasedForFreeCount;

	// Нативная стоимость, прирост цены за шаг, время изучения, тренировщик
	private double mBaseCost;
	private float mCostIncreaseMultiplier;
	[NonSerialized]private int mBuyInBulkCount;
	[NonSerialized]private double mBuyInBulkCost;
	private float mLearningTime;

	[NonSerialized]public SkillTrainer skillTrainer;
	[NonSerialized]public TrophyAC trophyAC;

	/// <summary>
	/// Multiplied by 2 for each trophy speed effect. LearningTime divides by it, so two effects
	/// make learning four times faster.
	/// </summary>
	private float mTrophiesLearningTimeDivider = 1.0f;
	public double upgradesProfitMultiplier = 1.0;
	public double trophiesProfitMultiplier = 1.0;

	private float mLearningTimeLeft;

	[NonSerialized]private double mEarnedExpOffline;

	[NonSerialized]private bool wasCostRecalculated;

	// UI
	[NonSerialized]public Image uiIconImg;
	[NonSerialized]public Image uiShadowIconImg;
	[NonSerialized]private Sprite mIconSpr;
	[NonSerialized]private Sprite mShadowIconSpr;
	[NonSerialized]public Animator animator;
	private EEmissionState EmissionState
	{
		get { return (EEmissionState)animator.GetInteger("State"); }
		set { animator.SetInteger("State", (int)value); }
	}

	public int Count
	{
		get
		{
			return mPurchasedForExpCount + mPurchasedForFreeCount;
		}
	}
	/// <summary>
	/// Exp per unit per cycle: ShelterBuilding gives 1, and Foraging gives its base cost of 60.
	/// WaterFiltration and FireMaking give base / 1.25 (256 and 1344). The last EType member,
	/// Leadership, gives base * 1.15, and every other type gives half its base, e.g. Hunting 4410.
	/// </summary>
	private double BaseEarnExp
	{
		get
		{
			switch (Type)
			{
				case EType.ShelterBuilding:
					return 1.0;
				case EType.Foraging:
					return mBaseCost;
				case EType.WaterFiltration:case EType.FireMaking:
					return mBaseCost / 1.25f;
                case EType enumType when ((int)enumType == Enum.GetValues(typeof(EType)).Length - 1):
					return mBaseCost * 1.15f;
				default:
					return mBaseCost / 2;
			}
		}
	}
	/// <summary>
	/// Scales the per-unit yield by the total owned count and every profit multiplier, so a skill
	/// with Count 0 earns 0.
	/// </summary>
	public double EarnExp
	{
		get
		{
			return BaseEarnExp * Count * trophiesProfitMultiplier * upgradesProfitMultiplier * Sages.ExpProfitMultiplier * AdsManager.ExpProfitMultiplier * Depo.ExpProfitMultiplier;
		}
	}
	public int BuyCount
	{
		get
		{
			return mBuyInBulkCount;
		}
	}
	public double BuyCost
	{
		get
		{
			return mBuyInBulkCost;
		}
	}
	public double EPS
	{
		get
		{
			return EarnExp / LearningTime;
		}
	}

	public double EarnedExpOffline
	{
		get { return mEarnedExpOffline; }
		set { mEarnedExpOffline = value; }
	}

	/// <summary>
	/// Base time divided by the trophy and Depo dividers. For example, FirstAid's 72 s with a
	/// trophy divider of 2 and a Depo divider of 1 gives 36 s.
	/// </summary>
	public float LearningTime
	{
		get { return mLearningTime  / mTrophiesLearningTimeDivider / Depo.LearningTimeDivider; }
	}

	public float LearningTimeLeft
	{
		get { return mLearningTimeLeft; }
		set { mLearningTimeLeft = value; }
	}

	public bool IsReadyForAnimatedProgressBar
	{
		get { return LearningTime <= Constants.SkillMinimumTimeToActivateAnimatedProgressBar && skillTrainer.isOwned; }
	}

	/// <summary>
	/// Fraction of the current trophy phase reached by Count. With ValuesDifference 25, GoalValue
	/// 50 and Count 40, it gives (25 - 10) / 25 = 0.6.
	/// </summary>
	public float TrophyPhaseNormalizedProgress
	{
		get { return (float)(trophyAC.ValuesDifference - (trophyAC.GoalValue - Count)) / (float)trophyAC.ValuesDifference; }
	}


	/// <summary>
	/// Sets the per-type price, growth factor and cycle time. ShelterBuilding starts with one
	/// exp-bought unit and State On; every other type starts Off, the enum's default.
	/// </summary>
	public Skill(EType type)
	{
		Type = type;
		mPurchasedForExpCount = 0;

		if (Type == EType.ShelterBuilding)
		{
			mPurchasedForExpCount = 1;
			mBaseCost = 4;
			mCostIncreaseMultiplier = 1.07f;
			mLearningTime = 0.5f;
			State = EState.On;
		}
		else if (Type == EType.Foraging)
		{
			mBaseCost = 60;
			mCostIncreaseMultiplier = 1.15f;
			mLearningTime = 3f;
		}
		else if (Type == EType.WaterFiltration)
		{
			mBaseCost = 320;
			mCostIncreaseMultiplier = 1.145f;
			mLearningTime = 6f;
		}
		else if (Type == EType.FireMaking)
		{
			mBaseCost = 1680;
			mCostIncreaseMultiplier = 1.14f;
			mLearningTime = 12f;
		}
		else if (Type == EType.Hunting)
		{
			mBaseCost = 8820;
			mCostIncreaseMultiplier = 1.135f;
			mLearningTime = 24f;
		}
		else if (Type == EType.FirstAid)
		{
			mBaseCost = 46240;
			mCostIncreaseMultiplier = 1.13f;
			mLearningTime = 72f;
		}
		else if (Type == EType.LandOrienteering)
		{
			mBaseCost = 242310;
			mCostIncreaseMultiplier = 1.125f;
			mLearningTime = 288f;
		}
		else if (Type == EType.WeaponMaking)
		{
			mBaseCost = 1269740;
			mCostIncreaseMultiplier = 1.12f;
			mLearningTime = 576f;
		}
		else if (Type == EType.Bartering)
		{
			mBaseCost = 6653480;
			mCostIncreaseMultiplier = 1.115f;
			mLearningTime = 1152f;
		}
		else if (Type == EType.VehicleRepair)
		{
			mBaseCost = 34864290;
			mCostIncreaseMultiplier = 1.11f;
			mLearningTime = 2304f;
		}
		else if (Type == EType.MentalStrength)
		{
			mBaseCost = 182688909;
			mCostIncreaseMultiplier = 1.1f;
			mLearningTime = 4608f;
		}
		else if (Type == EType.MarineNavigation)
		{
			mBaseCost = 957289920;
			mCostIncreaseMultiplier = 1.09f;
			mLearningTime = 9216f;
		}
		else if (Type == EType.Language)
		{
			mBaseCost = 5016199200;
			mCostIncreaseMultiplier = 1.08f;
			mLearningTime = 18432f;
		}
		else if (Type == EType.Leadership)
		{
			mBaseCost = 25798901760;
			mCostIncreaseMultiplier = 1.07f;
			mLearningTime = 36864f;
		}

		mLearningTimeLeft = LearningTime;
	}

	public override void Start()
	{
		base.Start();
        RootGame.Instance.OnAction += HandleOnAction;
		Init ();
	}

	public override void Init ()
	{
		GameObject skillesGo = RootGame.Instance.skillesGo.FindInTree("EL_" + Type);
		animator = RootGame.Instance.gameObject.FindInTree<Animator>("BTN_" + Type);
		LoadIconImages ("Sprites/Skills/map_skills_icon_01", skillesGo);

		// Trainer and trophy lists are indexed by the EType value, so both must be ordered like
		// EType; LearningCoroutine indexes sTrainList the same way.
		skillTrainer = RootGame.Instance.sTrainList [(int)Type];
		trophyAC = RootGame.Instance.trophiesACList [(int)Type];
	}

	public override void Reset ()
	{
		base.Reset ();
		// Multipliers are reset first so that the LearningTime read below uses a trophy divider of
		// 1.
		ResetMultipliers ();

		mPurchasedForExpCount = Type == EType.ShelterBuilding ? 1 : 0;
		mPurchasedForFreeCount = 0;
		mLearningTimeLeft = LearningTime;

		isLearning = false;

		if(this.Type!=EType.ShelterBuilding)
		this.State = EState.Off;

		wasCostRecalculated = false;
	}

	private void ResetMultipliers ()
	{
		upgradesProfitMultiplier = 1.0;
		trophiesProfitMultiplier = 1.0;

		mTrophiesLearningTimeDivider = 1.0f;
	}

	public override void Update()
	{
		base.Update();

		if(!animator.transform.parent.gameObject.activeSelf)
			return;

		// Once layer 0's current state has played through (normalizedTime at least 1) while Play
		// is set, the emission goes back to None.
		if(animator.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1.0f && EmissionState == EEmissionState.Play)
			EmissionState = EEmissionState.None;
	}

	private void HandleOnAction (object sender, GameActionArgs e)
	{
		switch (e.Message)
		{
			case EMessage.CurrencyExpChanged:
				OnCurrencyExpChanged();
				break;
			case EMessage.BuyInBulkMultiplierChanged:
				OnBuyInBulkMultiplierChanged();
				break;
			case EMessage.SkillPurchased:
				OnSkillPurchased(sender);
				break;
			case EMessage.DepotLearningTimeDividerChanged:
				// Data must be a boxed float, because the unboxing cast throws for any other type.
				UpdateLearningTimeLeft((float)e.Data);
				break;
        }
    }

    private void OnCurrencyExpChanged() {
        // Fixed-step costs do not depend on exp, so they are recalculated once and then skipped
        // until the flag is cleared; the Max count and cost follow exp.
        if (    RootGame.Instance.buyInBulk.State == BuyInBulk.EBuyState.Max
             || !wasCostRecalculated)
        {
            CalculateBuyInBulkCountAndCost();
        }
    }

    /// <summary>
    /// Changing the mode invalidates the cached cost, so it is recomputed now. The flag is cleared
    /// in case the new mode is Max, which never sets it.
    /// </summary>
    private void OnBuyInBulkMultiplierChanged() {
        wasCostRecalculated = false;
        CalculateBuyInBulkCountAndCost();
    }

    private void OnSkillPurchased(object sender) {
        // The buyer already recalculated inside Buy or BuyForFree. Other skills recompute because
        // the purchase may have changed exp.
        if (this != sender) {
            CalculateBuyInBulkCountAndCost();
        }
    }

	private Sprite GetSpriteByName (Sprite[] icons, string[] names, string postStr)
	{
		string name = Type.ToString() + postStr;
		return (Array.IndexOf(names, name) <= icons.Length - 1 && Array.IndexOf(names, name) > -1) ? icons [Array.IndexOf(names, name)] : null;
	}

	private void LoadIconImages (string source, GameObject parentGo)
	{
		Sprite[] icons = Resources.LoadAll<Sprite>(source);

        string[] names = new string[icons.Length];

		for (int i = 0; i < names.Length; i++)
			names[i] = icons [i].name;

	// Icon
		mIconSpr = GetSpriteByName(icons, names, "_icon");

		if (mIconSpr == null)
			mIconSpr = Resources.Load<Sprite> ("Sprites/Skills/Deffault_icon");

		uiIconImg = parentGo.FindInTree<Image> ("IMG_Icon");
		uiIconImg.sprite = mIconSpr;


	// ShadowIcon

		mShadowIconSpr = GetSpriteByName(icons, names, "_shadow_icon");

		// The shadow image is looked up and set only when a shadow sprite exists, so
		// uiShadowIconImg can stay null.
		if (mShadowIconSpr != null)
		{
			uiShadowIconImg = parentGo.FindInTree<Image> ("IMG_ShadowIcon");
			uiShadowIconImg.sprite = mShadowIconSpr;
		}
	}

	public IEnumerator LearningCoroutine ()
	{
		isLearning = true;

		RootGame.Instance.Notify (this, EMessage.SkillLearningStarted);

		while (mLearningTimeLeft > 0f)
		{
			mLearningTimeLeft -= Time.deltaTime;

			RootGame.Instance.Notify (this, EMessage.SkillLearningProgressChanged);

			yield return null;
		}

		isLearning = false;
		mLearningTimeLeft = LearningTime;

		RootGame.Instance.IncreaseExp (EarnExp);

		RootGame.Instance.Notify (this, EMessage.SkillLearningEnded);

		// Chains a fresh coroutine instead of looping, and does so only while the trainer is
		// owned. Otherwise learning stops after this cycle until StartLearning runs again.
		if (RootGame.Instance.sTrainList [(int)this.Type].isOwned)
			RootGame.SkillsManager.StartCoroutine(LearningCoroutine());
	}

	/// <summary>
	/// Converts offline seconds into completed cycles plus a remainder. Example: LearningTime 3, 1
	/// s left, 8.5 s offline. The 7.5 s after the current cycle give 2.5 more cycles, so 3 cycles
	/// are paid and 1.5 s remain.
	/// </summary>
	public void CalculateEarnedExpOffline(float offlineTime)
	{
		float resultTime = offlineTime - mLearningTimeLeft;
		float countFloat = resultTime / LearningTime;
		int countInt = (int)countFloat;

		float deltaTime = 1f - (countFloat - countInt);
		mLearningTimeLeft = deltaTime * LearningTime;

		int total = countInt + 1;

		mEarnedExpOffline = total * EarnExp;
	}

	private void TurnOn()
	{
		State = EState.On;

		if(skillTrainer.isOwned)
			StartLearning ();
	}

	public void IncreaseTrophiesLearningTimeDivider(float value)
	{
		mTrophiesLearningTimeDivider *= value;
		UpdateLearningTimeLeft(value);
	}

	private void UpdateLearningTimeLeft(float value)
	{
		// A running cycle keeps its progress fraction because the remaining time is divided, e.g.
		// 10 s left with factor 2 becomes 5 s. An idle skill simply takes the new full
		// LearningTime.
		mLearningTimeLeft = isLearning ? mLearningTimeLeft / value : LearningTime;
		RootGame.Instance.Notify (this, EMessage.SkillLearningTimeChanged);
	}

	public void Buy()
	{

		mPurchasedForExpCount += mBuyInBulkCount;
		SkillsManager.LifeTimeSkillsUpgradesCount+=mBuyInBulkCount;
		RootGame.Instance.Exp -= mBuyInBulkCost;

		if (State == EState.Off)
			TurnOn ();

		CalculateBuyInBulkCountAndCost ();

		RootGame.Instance.Notify (this, EMessage.SkillPurchased);
		EmissionState = EEmissionState.Play;

		AnalyticsEvents.Send ("skill_purchase", new string[] {"skill_name", "skill_count"}, new object[] {this.Type, this.Count});
	}

	/// <summary>
	/// Free units add to Count and EarnExp but not to mPurchasedForExpCount, so prices do not rise.
	/// No exp is spent and no emission plays.
	/// </summary>
	public void BuyForFree(int count)
	{
		mPurchasedForFreeCount += count;
		SkillsManager.LifeTimeSkillsUpgradesCount+=count;

		if (State == EState.Off)
			TurnOn ();

		CalculateBuyInBulkCountAndCost ();

		RootGame.Instance.Notify (this, EMessage.SkillPurchased);

		AnalyticsEvents.Send ("skill_purchase", new string[] {"skill_name", "skill_count"}, new object[] {this.Type, this.Count});
	}

	public void StartLearning()
	{
		RootGame.SkillsManager.StartCoroutine(LearningCoroutine());
	}

	/// <summary>
	/// The next unit's price is base * growth^count of exp-bought units. ShelterBuilding subtracts
	/// one from the exponent for its starting unit, so at count 1 it costs 4; Foraging costs 60 at
	/// count 0 and 69 at count 1.
	/// </summary>
	private double GetNextCostFromCount(int fromCount)
	{
		if (this.Type == EType.ShelterBuilding)
			return mBaseCost * Math.Pow(mCostIncreaseMultiplier, fromCount - 1);
		else
			return mBaseCost * Math.Pow(mCostIncreaseMultiplier, fromCount);
	}

	private double GetTotalCostFromTo(int fromCount, int toCount)
	{
		double total = 0;
		for (int i = fromCount; i < toCount; i++)
			total += GetNextCostFromCount(i);
		return total;
	}

	public void CalculateBuyInBulkCountAndCost()
	{
		// Max mode depends on current exp and never sets wasCostRecalculated, so every exp change
		// recomputes it.
		if (RootGame.Instance.buyInBulk.State == BuyInBulk.EBuyState.Max)
		{
			CalculateMaxBuyInBulkCountAndCost(out mBuyInBulkCount, out mBuyInBulkCost);
		}
		else
		{
			// In any other mode, the enum's underlying value is the unit count. With a value of 3,
			// Foraging at count 0 costs 60 + 69 + 79.35 = 208.35.
			mBuyInBulkCount = (int)RootGame.Instance.buyInBulk.State;

			int fromCount = mPurchasedForExpCount;

			mBuyInBulkCost = GetTotalCostFromTo(fromCount, fromCount + mBuyInBulkCount);

			wasCostRecalculated = true;
		}

		RootGame.Instance.Notify (this, EMessage.SkillBuyCostRecalculated);
	}

	/// <summary>
	/// Adds unit prices while the running total still fits exp. Foraging at count 0 with 130 exp
	/// takes 60 + 69 = 129 and stops before 79.35, giving count 2 and cost 129. Count starts at 1,
	/// so with too little exp it returns 1 and the next unit's price.
	/// </summary>
	private void CalculateMaxBuyInBulkCountAndCost(out int count, out double cost)
	{
		int fromCount = mPurchasedForExpCount;
		int toCount = 1;
		double currentCost = GetNextCostFromCount (fromCount);
		double nextCost = GetNextCostFromCount (fromCount + toCount);

		while (currentCost + nextCost <= RootGame.Instance.Exp)
		{
			currentCost += nextCost;
			toCount++;
			nextCost = GetNextCostFromCount(fromCount + toCount);
		}

		count = toCount;
		cost = currentCost;
	}
}
