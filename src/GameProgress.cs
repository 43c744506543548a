/*
 * Serializable save state split into sections, one nested class each. Every field starts at the
 * value a new game needs. Reset begins a new run by replacing only the Combat section. It keeps
 * the owned weapon indexes and clears the run's played time. Currency, sages, models and lifetime
 * statistics are left as they are.
 */
using System.Collections.Generic;

[System.Serializable]
public class GameProgress
{
	#region Sections
	public CommonSaveData Common = new CommonSaveData();
    public SettingsSaveData Settings = new SettingsSaveData();
    public AdsSaveData Ads = new AdsSaveData();
    public DepotSaveData Depot = new DepotSaveData();
	public CurrencySaveData Currency = new CurrencySaveData();
	public SagesSaveData Sages = new SagesSaveData();
	public CombatSaveData Combat = new CombatSaveData();
	public StatisticsSaveData Statistics = new StatisticsSaveData();
    public UpgradesSaveData Upgrades = new UpgradesSaveData();
	public ModelsSaveData Models = new ModelsSaveData();
    #endregion

    #region Reset
    public void Reset()
    {
        // This holds the old list object. It stays intact because Combat is replaced by a new
        // object rather than cleared.
        var platinumIndexes = Combat.OwnedWeaponIndexes;

        // The new CombatSaveData starts at stage 1 and city level 1, with no boss flags set and
        // only weapon 0 owned.
        Combat = new CombatSaveData();

        // Example: the old list {0, 3, 5} merged into the new {0} gives {0, 3, 5}, and 0 is not
        // added a second time.
        RestorePlatinumWeaponIndexes(platinumIndexes);

        // Only the per-run time is cleared. LifetimePlayedTime and the other lifetime counters
        // carry over.
        Statistics.PlayedTime = 0;
    }

    private void RestorePlatinumWeaponIndexes(List<int> platinumIndexes)
    {
        for (int i = 0; i < platinumIndexes.Count; i++)
        {
            int platinimumWeaponIndex = platinumIndexes[i];

            // Indexes already present, such as the default 0, are skipped. This also collapses
            // duplicates that were in the old list.
            if (Combat.OwnedWeaponIndexes.Contains(platinimumWeaponIndex) == false)
            {
                Combat.OwnedWeaponIndexes.Add(platinimumWeaponIndex);
            }
        }
    }
    #endregion

    #region Save data classes
    [System.Serializable]
	public class CommonSaveData
	{
		public bool IsFirstPlay = true;
        public bool IsTutorialStarted;
        public bool IsTutorialEnded;
		public long GameExitOrSuspendDateTime;
    }

	[System.Serializable]
	public class SettingsSaveData
	{
		public bool IsMusicEnabled = true;
		public bool IsSoundEnabled = true;
		public bool IsNotificationsEnabled = true;
	}

	[System.Serializable]
	public class AdsSaveData
    {
        public bool WasBoost;
        public int PerksAvailable = Constants.AdsPerksInitialCount;
        public float Timer = -1;
    }

	[System.Serializable]
    public class DepotSaveData
    {
        public float LearningTimeDivider = 1;
		public float ExpProfitMultiplier = 1;
	}

	[System.Serializable]
    public class CurrencySaveData
    {
        public double Exp;
        public double TotalExp;
        public double LifetimeExp;
        public double Gold;
        public double LifetimeGold;
        public double PlatinumBars;
	}

	[System.Serializable]
    public class SagesSaveData
    {
        public double Count;
        public double Effectiveness = Constants.SagesInitialEffectiveness;
	}

	[System.Serializable]
    public class CombatSaveData
    {
        public bool IsBossWaitingForBattle;
        public bool IsBossDefeated;
        public int MobsKilledInStage = 0;
        public int BossCurrentStageIndex = -1;
        public int BossPreviousStageIndex = -1;
        public int CityLevel = 1;
        public int Stage = 1;
        public int HeroLevel = 1;
		public int HeroSelectedWeaponIndex;
        /// <summary>
        /// Weapon 0 starts owned, so the default HeroSelectedWeaponIndex of 0 points at an owned
        /// weapon in a new or reset save.
        /// </summary>
        public List<int> OwnedWeaponIndexes = new List<int>() {0};
	}

	[System.Serializable]
	public class StatisticsSaveData
	{
        public int TapTimes;
        public int LifeTimePartnersUpgradesCount;
        public int HeroTotalCritialShots;
        public int LifetimeMobsKilled;
        public int LifetimeBossesKilled;
		public int RestartGameTimes;
		public long LastClaimSagesTime;
        public float PlayedTime;
        public float LifetimePlayedTime;
		public int LifeTimeSkillsUpgradesCount = 1;
		/// <summary>
		/// LifetimeHighestStage starts at 1 to match Stage's starting value in CombatSaveData.
		/// </summary>
		public int LifetimeHighestStage = 1;
	}

	[System.Serializable]
	public class UpgradesSaveData
	{
		public int AcCurrentPosition;
		public int TtCurrentPosition;
		public int AcCorrection;
		public int TtCorrection;
	}

	[System.Serializable]
    public class ModelsSaveData
    {
        /// <summary>
        /// Every model list starts empty rather than null, so a new save can be iterated without
        /// null checks.
        /// </summary>
        public List<Skill> Skills = new List<Skill>();
        public List<SkillTrainer> SkillTrainers = new List<SkillTrainer>();
        public List<TrophyAC> TrophiesAC = new List<TrophyAC>();
        public List<TrophyTT> TrophiesTT = new List<TrophyTT>();
        public List<Partner> Partners = new List<Partner>();
        public List<Booster> Boosters = new List<Booster>();
        public List<UpgradeAC> UpgradesAC = new List<UpgradeAC>();
        public List<UpgradeTT> UpgradesTT = new List<UpgradeTT>();
    }
    #endregion
}
