/// <summary>
/// Enumerates sound effects as implicit ints from HardClick = 0, so inserting a member shifts every
/// later value.
/// </summary>
public enum ESoundType
{
    HardClick,
    SoftClick,
    Swipe,
    SkillStartLearning,
    SkillBuy,
    TrophyAppear,
    HeroAttack,
    DeadshotCharging,
    Deadshot,
    BoosterCharging,
    FocusStrike,
    QuickFire,
    Wetwork,
    Promo
}
