/*
 * Tracks a multi-phase lifetime-counter trophy and shows it in its trophy panel. It is built from
 * the rows of RootGame.Instance.trophiesCT that match one type: kills, taps, gold, restarts or
 * partner level-ups. mIndex walks the parallel values and effects lists, while GetCurrentValue
 * reads the counter live from other game systems whenever progress is redrawn. Activate applies
 * the reward, announces the goal just reached and then advances. It stops at the last phase with
 * IsLastPhaseAchieved set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class TrophyTT : Trophy
{
	public enum EType { KillMonsters, KillBosses, TapTimes, CollectGI, LevelUpPartnersTimes, RestartGameTimes};

	/// <summary>
	/// Public parallel lists in table order, holding one goal and one reward per phase; the
	/// constructor parses GOAL separately for each list.
	/// </summary>
	public List<double> values;
	public List<TrophyTtEffect> effects;
	private EType mType;
	private int mIndex;

	[System.NonSerialized] private int mCommonProgressMax;
	[System.NonSerialized] private Text uiTrophyNameTxt;
	[System.NonSerialized] private Text uiCurrentProgressTxt;
	[System.NonSerialized] private Text uiCommonProgressTxt;
	[System.NonSerialized] private Text uiRewardTxt;
	[System.NonSerialized] private Image uiProgressFilledImg;
    
	public TrophyTT(EType type)
	{
		mType = type;
		values = new List<double>();
		effects = new List<TrophyTtEffect>();

		// At least one row must match, since Init reaches SetCommonProgress, which reads
		// effects[0].
		for (int i = 0; i < RootGame.Instance.trophiesCT.dataArray.Length; ++i)
		{
			if (TrophyTtParser.ParseType(RootGame.Instance.trophiesCT.dataArray[i].TYPE) == type)
			{
				values.Add(TrophyTtParser.ParseGoal(RootGame.Instance.trophiesCT.dataArray[i].GOAL));
				effects.Add(new TrophyTtEffect(TrophyTtParser.ParseType(RootGame.Instance.trophiesCT.dataArray[i].TYPE),
					TrophyTtParser.ParseGoal(RootGame.Instance.trophiesCT.dataArray[i].GOAL), RootGame.Instance.trophiesCT.dataArray[i].REWARD));
			}
		}
	}
	
	public override void Start()
	{
		Init();
	}

	#region Procedures
	public override void Init()
	{
		GameObject go = RootGame.Instance.trophiesGo.FindInTree("EL_Trophy_" + mType);
        uiTrophyNameTxt = go.FindInTree<Text>("TXT_Name");
		uiCommonProgressTxt = go.FindInTree<Text>("TXT_CommonProgress");
		uiRewardTxt = go.FindInTree<Text>("TXT_Reward");
		uiCurrentProgressTxt = go.FindInTree<Text>("TXT_CurrentProgress");
		uiProgressFilledImg = go.FindInTree<Image>("PanelProgress");

		mCommonProgressMax = values.Count;
		SetCommonProgress();
		// No value is passed in here; the count is pulled from the source that GetCurrentValue
		// picks for mType.
		SetCurrentProgress();
	}

	private void SetCommonProgress()
	{
		uiTrophyNameTxt.text = GetNameFirstPart() + " " + GoalValueText + " " + GetNameSecondPart();
		uiCommonProgressTxt.text = CommonProgress + "/" + mCommonProgressMax;
		uiRewardTxt.text = effect.EffectName;
	}

	public void SetCurrentProgress()
	{
		uiCurrentProgressTxt.text = (IsLastPhaseAchieved ? GoalValueText : CurrentValueText) + "/" + GoalValueText;
		// Progress is the plain ratio of the lifetime counter to the current goal, not the span
		// since the previous goal: 250 kills against a goal of 1000 fills 0.25.
		uiProgressFilledImg.fillAmount = IsLastPhaseAchieved ? 1f : (float)(GetCurrentValue() / GoalValue);
	}

	public void Activate()
	{
		effect.MakeEffect();
		// Notify runs before SetNextValue, so its title still shows the goal that was just
		// reached.
		Notify();
		SetNextValue();
	}

	private void Notify()
	{
		string title = string.Format("{0} {1} {2}", GetNameFirstPart(), GoalValueText, GetNameSecondPart());
		TrophyNotification.Instance.NotifyTrophy(title, effect.EffectName, true);
	}

	private void SetNextValue()
	{
		if (IsLastPhase)
			IsLastPhaseAchieved = true;
		else
		{
			++mIndex;
			SetCommonProgress();
		}
	}

	private double GetCurrentValue()
	{
		// Each type maps to one lifetime counter; a type with no branch yields 0.
		if (mType == EType.KillMonsters)
			return RootGame.Instance.Enemy.LifetimeMobsKilled;
		else if (mType == EType.KillBosses)
			return RootGame.Instance.Enemy.LifetimeBossesKilled;
        else if (mType == EType.TapTimes)
            return SwipeDetector.Instance.TapTimes;
        else if (mType == EType.CollectGI)
            return RootBase.GP.Currency.LifetimeGold;
        else if (mType == EType.RestartGameTimes)
            return Statistics.RestartGameTimes;
        else if (mType == EType.LevelUpPartnersTimes)
            return PartnersManager.LifeTimePartnersUpgradesCount;
        return 0;
	}

	private string GetNameFirstPart()
	{
		string name = string.Empty;
		// The panel title is built as first part, formatted goal, then second part, for example
		// "Kill 1000 Monsters".
		if (mType == EType.KillMonsters ||
			mType == EType.KillBosses)
			name = "Kill";
		else if (mType == EType.TapTimes)
			name = "Tap";
		else if (mType == EType.CollectGI)
			name = "Collect";
		else if (mType == EType.RestartGameTimes)
            name = "Restart Game";
		else if (mType == EType.LevelUpPartnersTimes)
            name = "Level Up Partners";
		return name;
	}

	private string GetNameSecondPart()
	{
		string name = string.Empty;
		if (mType == EType.KillMonsters)
			name = "Monsters";
		else if (mType == EType.KillBosses)
			name = "Bosses";
		else if (mType == EType.TapTimes ||
				 mType == EType.RestartGameTimes ||
				 mType == EType.LevelUpPartnersTimes)
            name = "Times";
		else if (mType == EType.CollectGI)
			name = "Gold Bars";
        return name;
	}
	#endregion

	#region Properties
	private TrophyTtEffect effect
	{
		get { return effects[mIndex]; }
	}
	private bool IsLastPhase
	{
		get { return mIndex == values.Count - 1; }
	}
	private string Name
	{
		get { return GetElementNameFromEnum(mType.ToString(), true); }
	}
	private string GoalValueText
	{
		// Gold goals and counts go through ChangeResourceAmountFormat; other types print the raw
		// double.
		get { return mType == EType.CollectGI ? ChangeResourceAmountFormat(GoalValue) : GoalValue.ToString(); }
	}
    private string CurrentValueText
	{
		get { return mType == EType.CollectGI ? ChangeResourceAmountFormat(GetCurrentValue()) : GetCurrentValue().ToString(); }
	}
	private int CommonProgress
	{
		get { return (mIndex + 1); }
	}
	public bool IsLastPhaseAchieved { get; private set; }
	public double GoalValue
	{
		get { return values[mIndex]; }
	}
	#endregion
}
