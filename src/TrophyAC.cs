/*
 * Tracks a multi-phase skill trophy and mirrors its state into a trophy panel. Its goals and
 * rewards come from the rows of RootGame.Instance.trophiesAC that match one type. mIndex selects
 * the current phase in the parallel values and effects lists. Init binds the UI, Activate applies
 * the current reward and advances, and Notify then reports the phase just completed. After the
 * final phase mIndex stays put and IsLastPhaseAchieved pins the display at full.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class TrophyAC : Trophy
{
	public enum EType { ShelterBuilding, Foraging, WaterFiltration, FireMaking, Hunting, FirstAid, LandOrienteering, WeaponMaking, Bartering, VehicleRepair,
		MentalStrength, MarineNavigation, Language, Leadership, All};

	/// <summary>
	/// Parallel lists filled in table order: values[i] is the goal of phase i and effects[i] is its
	/// reward, so both always hold the same count.
	/// </summary>
	private List<int> values;
	private List<TrophyAcEffect> effects;
	private EType mType;
	private int mIndex;

	[System.NonSerialized] private int mCommonProgressMax;
	[System.NonSerialized] private Text uiTrophyNameTxt;
	[System.NonSerialized] private Text uiCurrentProgressTxt;
	[System.NonSerialized] private Text uiCommonProgressTxt;
	[System.NonSerialized] private Text uiRewardTxt;
	[System.NonSerialized] private Image uiProgressFilledImg;

	public TrophyAC(EType type)
	{
		mType = type;
		values = new List<int>();
		effects = new List<TrophyAcEffect>();

		// At least one row must match the type, because SetCommonProgress reads effects[mIndex]
		// while mIndex is still 0.
		for (int i = 0; i < RootGame.Instance.trophiesAC.dataArray.Length; ++i)
		{
			if (TrophyAcParser.ParseType(RootGame.Instance.trophiesAC.dataArray[i].TYPE) == type)
			{
				values.Add(RootGame.Instance.trophiesAC.dataArray[i].GOAL);
				effects.Add(new TrophyAcEffect(TrophyAcParser.ParseEffect(RootGame.Instance.trophiesAC.dataArray[i].REWARD),
						TrophyAcParser.ParseMultiplier(RootGame.Instance.trophiesAC.dataArray[i].REWARD),
						TrophyAcParser.ParseEffectToType(RootGame.Instance.trophiesAC.dataArray[i].REWARD)));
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

		go.FindInTree("IMG_PlatinumIcon").SetActive(false);

		mCommonProgressMax = values.Count;
		SetCommonProgress();
		// All has no entry in sList, so it reports SkillsManager.MinimumSkillCount instead; every
		// other type uses its enum value as the sList index.
		SetCurrentProgress(mType == EType.All ? SkillsManager.MinimumSkillCount : RootGame.Instance.sList[(int)mType].Count);
	}

	public override void Reset()
	{
		base.Reset();
		mIndex = 0;
		IsLastPhaseAchieved = false;
		SetCommonProgress();
		SetCurrentProgress(mType == EType.ShelterBuilding ? 1 : 0);
	}

	private void SetCommonProgress()
	{
		uiTrophyNameTxt.text = "Buy " + GoalValue + " " + Name;
		uiCommonProgressTxt.text = CommonProgress + "/" + mCommonProgressMax;
		uiRewardTxt.text = effects[mIndex].EffectName;
	}

	public void SetCurrentProgress(int currentValue)
	{
		uiCurrentProgressTxt.text = (IsLastPhaseAchieved ? GoalValue : currentValue) + "/" + GoalValue;
		// The fill measures progress within the current phase only. Example with goals 5, 10, 20
		// at phase 1: ValuesDifference is 5, so a current value of 7 gives (5 - 3) / 5 = 0.4.
		uiProgressFilledImg.fillAmount = IsLastPhaseAchieved ? 1f : (float)(ValuesDifference - (GoalValue - currentValue)) / (float)ValuesDifference;
	}

	public void Activate()
	{
		Effect.MakeEffect();
		SetNextValue();
	}

	public void Notify()
	{
		// Activate has already advanced mIndex, so values[mIndex - 1] is the finished phase. After
		// the last phase mIndex did not move, so GoalValue is used instead. Calling this before
		// any Activate would read index -1.
		string title = string.Format("Collected: {0} {1}", IsLastPhaseAchieved ? GoalValue : values[mIndex - 1], Name);
		TrophyNotification.Instance.NotifyTrophy(title, "Reward: " + (IsLastPhaseAchieved ? Effect.EffectName : effects[mIndex - 1].EffectName), false);
	}

	private void SetNextValue()
	{
		// The last phase keeps mIndex where it is, so GoalValue and Effect stay valid for display.
		if (IsLastPhase)
			IsLastPhaseAchieved = true;
		else
		{
			++mIndex;
			SetCommonProgress();
		}
	}
	#endregion

	#region Properties
	private TrophyAcEffect Effect
	{
		get { return effects[mIndex]; }
	}
	private bool IsFirstPhase
	{
		get { return mIndex == 0; }
	}
	private bool IsLastPhase
	{
		get { return mIndex == values.Count - 1; }
	}
	private string Name
	{
		get { return GetElementNameFromEnum(mType.ToString(), false); }
	}
	private int CommonProgress
	{
		get { return (mIndex + 1); }
	}
	public bool IsLastPhaseAchieved { get; private set; }
	public int GoalValue
	{
		get { return values[mIndex]; }
	}
	public int ValuesDifference
	{
		// Phase 0 spans from zero to its goal; later phases span from the previous goal to the
		// current one.
		get { return IsFirstPhase ? values[mIndex] : values[mIndex] - values[mIndex - 1]; }
	}
	#endregion
}
