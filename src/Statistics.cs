/*
 * Keeps a statistics panel's text fields in step with live game values. Awake finds each Text by
 * the name of its child object. OnEnable, which Unity calls after Awake, writes the values that
 * only need refreshing when the panel opens. Start schedules CheckUpdatableStats to run at once
 * and then every second for counters and times that change during play. The properties read
 * through RootGame.Instance, RootBase.GP, SkillsManager, Sages and Depo on every access, and both
 * refresh methods dereference the Text fields, so every lookup in Awake has to find its object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Statistics : BaseBehaviour
{
	#region Public Properties
	/// <summary>
	/// Current-run values shown in the left column; the Lifetime-prefixed ones below feed the right
	/// column.
	/// </summary>
	public double TotalExp => RootGame.Instance.TotalExp;
	public int TotalSkillsUpgradesCount => SkillsManager.TotalSkillsUpgradesCount;
	public double Eps => RootGame.Instance.EPS;
	public float AllDamageMultiplier => RootGame.Instance.AllDamageMultiplier;
	public float HeroTapDamageMultiplier => RootGame.Instance.HeroTapDamageMultiplier;
	public float HeroCriticalChance => RootGame.Instance.HeroCriticalChance;
	public float HeroCriticalDamageMultiplier => RootGame.Instance.HeroCriticalDamageMultiplier;
	public double EnemyGoldProfitMultiplier => RootGame.Instance.EnemyGoldProfitMultiplier;

	public double LifetimeExp => RootBase.GP.Currency.LifetimeExp;
	public int LifetimeSkillsUpgradesCount => SkillsManager.LifeTimeSkillsUpgradesCount;
	/// <summary>
	/// Static and writable, so other code can change the saved restart count through this class;
	/// the panel shows it as the total sages claims.
	/// </summary>
	public static int RestartGameTimes {
		get => RootBase.GP.Statistics.RestartGameTimes;
		set => RootBase.GP.Statistics.RestartGameTimes = value;
	}
	public double LifetimeGold => RootBase.GP.Currency.LifetimeGold;
	public int LifetimeMobsKilled => RootGame.Instance.Enemy.LifetimeMobsKilled;
	public int LifetimeBossesKilled => RootGame.Instance.Enemy.LifetimeBossesKilled;

	public int TapTimes => RootBase.GP.Statistics.TapTimes;
	public static int TotalCriticalShots {
		get => RootBase.GP.Statistics.HeroTotalCritialShots;
		set => RootBase.GP.Statistics.HeroTotalCritialShots = value;
 	}
	public int LifetimeHighestStage => RootBase.GP.Statistics.LifetimeHighestStage;
	/// <summary>
	/// Values above 1000 go through the shared resource-amount format with no decimals; up to 1000
	/// they print with at most two decimals, so 2.5 shows as "2.5" and 1000 as "1000".
	/// </summary>
	public string DepotSkillsLearningSpeedMultiplier => Depo.LearningTimeDivider > 1000 ? ChangeResourceAmountFormat(Depo.LearningTimeDivider, "0") : Depo.LearningTimeDivider.ToString("0.##");
	public string TimeSinceLastSagesClaim {
		get {
			// The raw time is copied into a local because a property cannot be passed by ref.
			// GetCorrectTimeFormat may rewrite it through ref, and its returned suffix is appended
			// to that number formatted with no decimals.
			float time = RootGame.Instance.Sages.LastClaimSagesTime;
			string suffix = RootGame.Instance.OfflineEarning.GetCorrectTimeFormat(RootGame.Instance.Sages.LastClaimSagesTime, ref time);
			return RootGame.Instance.ChangeResourceAmountFormat(time, "0") + suffix;
		}
	}
	public string PlayedTime => GetFormattedTime(RootGame.Instance.PlayedTime);
	public string LifetimePlayedTime => GetFormattedTime(RootGame.Instance.LifetimePlayedTime);
	#endregion

	#region UI Variables X
	private Text uiSkillUpgradesTxt;
	private Text uiTotalExpEarnedTxt;
	private Text uiEpsTxt;
	private Text uiAllDamageMultiplierTxt;
	private Text uiTapDamageMultiplierTxt;
	private Text uiCriticalTapChanceTxt;
	private Text uiCriticalTapMultiplierTxt;
	private Text uiTotalGoldMultiplierTxt;
	private Text uiTimeSinceLastSagesClaimTxt;
	private Text uiPlaytimeTxt;
	private Text uiLifetimeExpEarnedTxt;
	private Text uiTotalSkillUpgradesTxt;
	private Text uiSagesExpProfitMultiplierTxt;
	private Text uiDepotExpProfitMultiplierTxt;
	private Text uiDepotSkillsLearningSpeedMultiplierTxt;
	private Text uiTotalSagesClaimTxt;
	private Text uiLifetimeGoldEarnedTxt;
	private Text uiTotalMonsterKillsTxt;
	private Text uiTotalBossKillsTxt;
	private Text uiTotalShotsTxt;
	private Text uiTotalCriticalsTxt;
	private Text uiHighestStageTxt;
	private Text uiLifetimePlaytimeTxt;
	#endregion

	/// <summary>
	/// Each lookup string must match a child's name in this object's hierarchy, so renaming a child
	/// in the scene or prefab means changing the string here too.
	/// </summary>
	public override void Awake()
	{
		base.Awake();

		// UI
		// left
		uiTotalExpEarnedTxt = gameObject.FindInTree<Text>("TXT_TotalExpEarnedValue");
		uiSkillUpgradesTxt = gameObject.FindInTree<Text>("TXT_SkillUpgradesValue");
		uiEpsTxt = gameObject.FindInTree<Text>("TXT_EpsValue");
		uiAllDamageMultiplierTxt = gameObject.FindInTree<Text>("TXT_AllDamageMultiplierValue");
		uiTapDamageMultiplierTxt = gameObject.FindInTree<Text>("TXT_TapDamageMultiplierValue");
		uiCriticalTapChanceTxt = gameObject.FindInTree<Text>("TXT_CriticalTapChanceValue");
		uiCriticalTapMultiplierTxt = gameObject.FindInTree<Text>("TXT_CriticalTapMultiplierValue");
		uiTotalGoldMultiplierTxt = gameObject.FindInTree<Text>("TXT_TotalGoldMultiplierValue");
		uiTimeSinceLastSagesClaimTxt = gameObject.FindInTree<Text>("TXT_TimeSinceLastSagesClaimValue");
		uiPlaytimeTxt = gameObject.FindInTree<Text>("TXT_PlaytimeValue");

		// right
		uiLifetimeExpEarnedTxt = gameObject.FindInTree<Text>("TXT_LifetimeExpEarnedValue");
		uiTotalSkillUpgradesTxt = gameObject.FindInTree<Text>("TXT_TotalSkillUpgradesValue");
		uiSagesExpProfitMultiplierTxt = gameObject.FindInTree<Text>("TXT_SagesExpProfitMultiplierValue");
		uiDepotExpProfitMultiplierTxt = gameObject.FindInTree<Text>("TXT_DepotExpProfitMultiplierValue");
		uiDepotSkillsLearningSpeedMultiplierTxt = gameObject.FindInTree<Text>("TXT_DepotSkillsLearningSpeedMultiplierValue");
		uiTotalSagesClaimTxt = gameObject.FindInTree<Text>("TXT_TotalSagesClaimValue");
		uiLifetimeGoldEarnedTxt = gameObject.FindInTree<Text>("TXT_LifetimeGoldEarnedValue");
		uiTotalMonsterKillsTxt = gameObject.FindInTree<Text>("TXT_TotalMonsterKillsValue");
		uiTotalBossKillsTxt = gameObject.FindInTree<Text>("TXT_TotalBossKillsValue");
		uiTotalShotsTxt = gameObject.FindInTree<Text>("TXT_TotalShotsValue");
		uiTotalCriticalsTxt = gameObject.FindInTree<Text>("TXT_TotalCriticalsValue");
		uiHighestStageTxt = gameObject.FindInTree<Text>("TXT_HighestStageValue");
		uiLifetimePlaytimeTxt = gameObject.FindInTree<Text>("TXT_LifetimePlaytimeValue");
	}

	public override void Start()
	{
		base.Start();
		// Invoked by name, so the string must follow any rename of CheckUpdatableStats; the zero
		// delay runs it immediately, and the 1 repeats it once per second.
		InvokeRepeating("CheckUpdatableStats", 0, 1);
	}

	/// <summary>
	/// Runs each time the panel is activated, so these values are current when it opens but are not
	/// refreshed while it stays open.
	/// </summary>
	private void OnEnable()
	{
		CheckNonUpdatableStats();
	}

	#region Custom Functions
	private void CheckNonUpdatableStats()
	{
		// left
		uiSkillUpgradesTxt.text = TotalSkillsUpgradesCount.ToString();
		// The "0.##" format keeps at most two decimals and drops trailing zeros: 1.256 shows as
		// "1.26" and 2.0 as "2".
		uiAllDamageMultiplierTxt.text = AllDamageMultiplier.ToString("0.##");
		uiTapDamageMultiplierTxt.text = HeroTapDamageMultiplier.ToString("0.##");
		// The chance is held as a fraction and shown as a whole percentage: 0.157 becomes 15.7,
		// rounds to 16 and shows as "16%".
		uiCriticalTapChanceTxt.text = Mathf.RoundToInt(HeroCriticalChance * 100) + "%";
		uiCriticalTapMultiplierTxt.text = HeroCriticalDamageMultiplier.ToString("0.##");
		uiTotalGoldMultiplierTxt.text = EnemyGoldProfitMultiplier.ToString("0.##");

		// right
		uiTotalSkillUpgradesTxt.text = LifetimeSkillsUpgradesCount.ToString();
		// Below 1000 the multiplier prints with up to two decimals; from 1000 up it uses the
		// shared resource-amount format with no decimals. The depot learning divider below follows
		// the same split, while the depot experience multiplier always uses the resource-amount
		// format.
		uiSagesExpProfitMultiplierTxt.text = Sages.ExpProfitMultiplier < 1000 ? Sages.ExpProfitMultiplier.ToString("0.##") : ChangeResourceAmountFormat(Sages.ExpProfitMultiplier, "0");
		uiDepotExpProfitMultiplierTxt.text = ChangeResourceAmountFormat(Depo.ExpProfitMultiplier, "0");
		uiDepotSkillsLearningSpeedMultiplierTxt.text = Depo.LearningTimeDivider < 1000 ? Depo.LearningTimeDivider.ToString("0.##") : ChangeResourceAmountFormat(Depo.LearningTimeDivider, "0");
		uiTotalSagesClaimTxt.text = RestartGameTimes.ToString();
		uiTotalShotsTxt.text = TapTimes.ToString();
		uiTotalCriticalsTxt.text = TotalCriticalShots.ToString();
		uiHighestStageTxt.text = LifetimeHighestStage.ToString();
	}

	/// <summary>
	/// Called once a second by InvokeRepeating for values that move during play: experience, gold,
	/// kills and played time.
	/// </summary>
	private void CheckUpdatableStats()
	{
		// left
		uiTotalExpEarnedTxt.text = ChangeResourceAmountFormat(TotalExp, "0");
		uiTimeSinceLastSagesClaimTxt.text = TimeSinceLastSagesClaim;
		uiEpsTxt.text = ChangeResourceAmountFormat(Eps, "0");
		uiPlaytimeTxt.text = PlayedTime;

		// right
		uiLifetimeExpEarnedTxt.text = ChangeResourceAmountFormat(LifetimeExp, "0");
		uiLifetimeGoldEarnedTxt.text = ChangeResourceAmountFormat(LifetimeGold, "0");
		uiTotalMonsterKillsTxt.text = LifetimeMobsKilled.ToString();
		uiTotalBossKillsTxt.text = LifetimeBossesKilled.ToString();
		uiLifetimePlaytimeTxt.text = LifetimePlayedTime;
	}

	/// <summary>
	/// The parameter doubles as the ref target, so GetCorrectTimeFormat can rewrite it in place
	/// before it is formatted with no decimals and given the returned suffix.
	/// </summary>
	private string GetFormattedTime(float time)
	{
		string suffix = RootGame.Instance.OfflineEarning.GetCorrectTimeFormat(time, ref time);
		return ChangeResourceAmountFormat(time, "0") + suffix;
	}
	#endregion
}
