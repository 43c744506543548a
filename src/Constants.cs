/// <summary>
/// Holds compile-time values grouped into regions for scenes, save names, timers, ads, skills, hero
/// combat, progression, partners, sages and rate-us rules. Every member is a const, so the compiler
/// copies each value into the code that reads it, and a changed value only takes effect where that
/// code is recompiled. Types are mixed: most numbers are float, a few prices and multipliers are
/// double, and a few are int.
/// </summary>
public static class Constants
{

    #region Scenes (CM/CP)

    public const string LoadingSceneName = "Loading";
    public const string GameSceneName = "Game";

    #endregion

    #region Times (CM)

    public const float LoadingSharkLogoShowTime = 6f;
    public const float LoadingPrepperLogoShowTime = 4f;

    #endregion

    #region Saving and Marketing (CM)

    public const string SaveName = "UPrepper.save";
    public const string SavePlayerPrefsName = "UPrepperData";

    #endregion

    #region Timers

    public const float SwipeTimerStartValue = 0.25f;

    public const float SoundPlayTimerValue = 0.15f;

    public const float CalculateDPSTimeValue = 0.5f;

    #endregion

    #region Game Constants

    /// <summary>
    /// The int literal 120 is implicitly converted to float, as with the other whole-number float
    /// constants here.
    /// </summary>
    public const float OfflineMinimumTime = 120;
    public const float BoosterPriceIncreaseValue = 1386;
    public const float DepoLearningSpeedTimeDivider = 1.21f;
    public const float HiddenPackageMultiplier = 5000f;

    #endregion

    #region Ads (CM)
    public const string AdsRewardedType = "rewardedVideo";
    public const int AdsPerksInitialCount = 6;
    public const float AdsProfitBoostMultiplier = 2;
    public const float AdsGIEarnBoostMultiplier = 2;
    public const float AdsTimerValue = 14400f;
    #endregion

    #region Skills

    /// <summary>
    /// Opened minus closed height gives a difference of 162.5 - 120 = 42.5, in whatever units both
    /// values share.
    /// </summary>
    public const float SkillOpenedHeightValue = 162.5f;
    public const float SkillClosedHeightValue = 120f;


    public const float SkillMinimumTimeToActivateAnimatedProgressBar = 0.25f;

    /// <summary>
    /// Bare six-digit RRGGBB hex with no leading '#', so any parser used with it must accept that
    /// form; ffffff is white.
    /// </summary>
    public const string ButtonTextActiveColor = "ffffff";

    /// <summary>
    /// Same bare hex form: 0x32 is 50 in each of red, green and blue, a dark gray.
    /// </summary>
    public const string ButtonTextInactiveColor = "323232";
    #endregion

    #region HeroControl

    public const float HeroAutoAttackTimerValue = 0.075f;

    public const float HeroAutoManualAttackTimerValue = 0.001f;

    public const float HeroInitCriticalChance = 0.05f;
    public const float HeroInitCriticalDamage = 1.5f;

    #endregion

    #region Upgrade Types

    public const float HeroGoingNutsTimeValue = 120f;

    public const int HeroInnerRageShotsNumber = 20;

    public const int HeroInnerRageDamageMultiplier = 3;

    #endregion

    #region IAP (CM)

    public const double SpecialGunsPlatinumBarsPrice = 500d;

    #endregion

    #region Gun Race Multipliers

    public const float MaxAllDamageMultiplier = 30;
    public const float MaxHeroTapDamageMultiplier = 0.5f;
    public const float MaxPartnersDamageMultiplier = 0.5f;
    public const float MaxHeroCriticalChance = 0.5f;
    public const float MaxHeroCriticalDamageMultiplier = 2.5f;
    public const float MaxEnemyGoldProfitMultiplier = 7.5f;

    #endregion

    #region Progression

    public const int MobsInStage = 10;
    public const float BossBattleTime = 30f;

    #endregion

    #region Partners

    /// <summary>
    /// Declared double while the partner skill multiplier below is float, so an expression that
    /// mixes them is evaluated in double.
    /// </summary>
    public const double PartnerLevelUpgradePriceMultiplier = 1.075;
    public const float PartnersSkillUpgradePriceMultiplier = 5;

    #endregion

    #region Sages

    public const float SagesPlatinumResetPrice = 200f;
    public const float SagesInitialAlertCount = 50f;
    public const double SagesInitialEffectiveness = 0.02d;

    #endregion

    #region Rules

    public const int RateUsPopupMinCityLevelRequirement = 2;
    /// <summary>
    /// The product 30*60 = 1800 is computed as an int constant and then stored as float.
    /// </summary>
    public const float RateUsPopupMinPlaytimeRequirement = 30*60; // 30 minutes
    /// <summary>
    /// 3*24*3600 = 259200 is also int arithmetic and converts to float exactly; an overflowing
    /// constant product would be a compile error.
    /// </summary>
    public const float RateUsPopupShowEverySeconds = 3 * 24 * 3600; // 3 days, every 3 days
    #endregion
}
