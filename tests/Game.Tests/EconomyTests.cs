/*
 * Tests drive the game through its own buttons from a started run. Each test sets currencies
 * straight on RootGame.Instance or on the saved progress, then presses buttons by object name
 * through Player.Press and advances frames with Driver.Run. It then compares label texts with the
 * model values they should mirror. Reloads go through Driver.StartGame with newGame false, after
 * EngineHost.Pause or Quit has written the save. Each test ends by requiring that the host logged
 * no errors.
 */
using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static Player;

// Issue 7: saving and loading, sages, the depot, rewarded ads, offline earnings and the progress reset.
public class EconomyTests
{
    /// <summary>
    /// An expression-bodied property, so RootBase.GP is read again on every access and never kept
    /// from before a reload.
    /// </summary>
    static GameProgress GP => RootBase.GP;

    // A trainer keeps the first skill learning and a partner deals damage, so both earn while away.
    static void HireTrainerAndPartner()
    {
        // The tab button is pressed a second time to close the trainers panel before the swipe,
        // and the partners panel is closed the same way.
        Press("BTN_SkillTrainersTB", "BTN_BearGrillsHire", "BTN_SkillTrainersTB");
        SwipeToCombat();
        Press("BTN_Partners", "BTN_VadraHire", "BTN_Partners");
    }

    [Fact]
    public void ProgressSavedOnPauseIsLoadedAtTheNextStart()
    {
        // A million each of experience and gold covers the second skill, the extra building, the
        // partner and the weapon bought below.
        StartPlaying(1e6, 1e6);
        // Seventy bars are set directly so the reloaded TXT_PB label can be told apart from a
        // fresh game's amount.
        RootGame.Instance.PlatinumBars = 70;
        // This opens the second skill and buys one more of the first, so the building count reads
        // 2 after the reload.
        Press("UI_ForagingClosedCanBuy", "BTN_ShelterBuildingBuy");
        SwipeToCombat();
        Press("BTN_Partners", "BTN_VadraHire", "BTN_Weapons", "EL_LittleFriend/BTN_Buy");
        (GP.Combat.CityLevel, GP.Combat.Stage) = (2, 7);
        var shown = new[] { "TXT_Exp", "TXT_GI", "TXT_PB", "TXT_ShelterBuildingCount", "TXT_ForagingCount", "TXT_VadraLevel" };
        // Array.ConvertAll reads each label once, in the same order as the comparison after the
        // reload.
        var before = Array.ConvertAll(shown, Driver.Text);

        // The pause writes the save, and StartGame with newGame false then builds the game from
        // it.
        EngineHost.Pause(true);
        Driver.StartGame(newGame: false);

        Assert.Equal(before, Array.ConvertAll(shown, Driver.Text));
        // 2 is the starting building plus the one bought, LV. 1 is the newly hired partner, and 7
        // is the stage set above.
        Assert.Equal(("2", "LV. 1", "7"), (Driver.Text("TXT_ShelterBuildingCount"), Driver.Text("TXT_VadraLevel"), Driver.Text("TXT_StageValue")));
        Assert.Equal(2, GP.Combat.CityLevel);
        // The city label is compared with the name City gives for the restored level rather than
        // with a fixed string.
        Assert.Equal(RootGame.Instance.City.CurrentCityName, Driver.Text("TXT_CityValue"));
        SwipeToCombat();
        Press("BTN_Weapons");
        // A bought weapon offers level-up and an owned one offers select, so both show that weapon
        // ownership came back from the save.
        Assert.True(Shown("EL_LittleFriend/BTN_LevelUp") && Shown("EL_PeaShooter/BTN_Select"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SagesResetTheRunAndRaiseSkillEarnings()
    {
        // 4e15 experience makes the reset pay out sages, which the multiplier check at the end
        // depends on.
        StartPlaying(4e15, 1e6);
        // The earning before any sages is the baseline that the post-reset earning is compared
        // with.
        double earning = Number("TXT_ShelterBuildingEarnMoneyAmount");
        Press("BTN_ShelterBuildingBuy", "BTN_SagesTB");
        // City level 2 is set so the reset can be seen to bring it back to 1.
        RootGame.Instance.City.Level = 2;
        // A little over a second of frames lets the sages panel refresh its counts before they are
        // read.
        Driver.Run(1.1f);
        string sages = Driver.Text("TXT_ClaimedWithRestartCount");
        // The claim label shows SagesOnResetCount in the game's own amount format, and the total
        // is 0 because none are held yet.
        Assert.Equal((Format(RootGame.Instance.SagesOnResetCount), "0"), (sages, Driver.Text("TXT_TotalSagesCount")));

        Press("BTN_Claim");
        // The confirmation text wraps the count in markup tags, so the match is on the count
        // between '>' and '<'.
        Assert.Contains(">" + sages + "<", Driver.Text("TXT_Purchase"));
        Press("BTN_Reset");

        Assert.False(Shown("Purchase"));
        Assert.Equal(sages, Driver.Text("TXT_TotalSagesCount"));
        // After the reset, experience and gold are 0 and one building is left, as at the start of
        // a run.
        Assert.Equal(("0", "0", "1"), (Driver.Text("TXT_Exp"), Driver.Text("TXT_GI"), Driver.Text("TXT_ShelterBuildingCount")));
        Assert.Equal((0, 1, 1), (GP.Currency.TotalExp, GP.Combat.CityLevel, GP.Statistics.RestartGameTimes));
        Assert.Equal(RootGame.Instance.City.CurrentCityName, Driver.Text("TXT_CityValue"));
        Assert.True(Sages.ExpProfitMultiplier > 1);
        // The earning is scaled by the sages multiplier: an earning of 10 with a multiplier of 1.5
        // would read 15.
        Assert.Equal(earning * Sages.ExpProfitMultiplier, Number("TXT_ShelterBuildingEarnMoneyAmount"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SagesForPlatinumNeed200BarsAndAnyPendingSage()
    {
        StartPlaying(4e15, 1e6);
        // 199 bars is one short of the 200 that a platinum reset costs.
        RootGame.Instance.PlatinumBars = 199;
        // The pending count and the gold are taken before any attempt, to check that the reset
        // grants exactly that count and leaves gold untouched.
        double pending = RootGame.Instance.SagesOnResetCount, gold = GP.Currency.Gold;
        Press("BTN_SagesTB", "BTN_Claim", "BTN_ResetPlatinum");
        Assert.True(Shown("AreYouSure"));
        Press("BTN_AreYouSureYes");
        // With too few bars, confirming offers the store, and accepting that offer opens the
        // Depot's shop list.
        Assert.True(Shown("GoToStore"));
        Press("BTN_GoToStoreYes");
        Assert.True(Shown("Depot") && Shown("ScrollContentShop"));
        // The refusal grants no sages and takes no bars.
        Assert.Equal((0, 199), (GP.Sages.Count, GP.Currency.PlatinumBars));

        // With 250 bars, 250 - 200 = 50 remain, and the trophy's 5 make the 55 asserted next.
        RootGame.Instance.PlatinumBars = 250;
        Press("BTN_SagesTB", "BTN_Claim", "BTN_ResetPlatinum", "BTN_AreYouSureYes");
        Assert.Equal("55", Driver.Text("TXT_PB")); // 200 bars spent; the first restart's trophy gives 5 (TrophiesCT data).
        // A platinum reset clears experience but keeps gold, unlike the plain reset.
        Assert.Equal((pending, 0, gold), (GP.Sages.Count, GP.Currency.TotalExp, GP.Currency.Gold));

        Press("BTN_Claim", "BTN_Reset");
        // With the experience gone there is nothing to claim, so the plain reset shows ZeroSages
        // and changes nothing.
        Assert.True(Shown("ZeroSages"));
        Press("BTN_ZeroSagesGotIt");
        Assert.Equal((pending, gold), (GP.Sages.Count, GP.Currency.Gold));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void DepotSkillsProductsSpendPlatinumOnTheirEffects()
    {
        // Only gold is given; the experience checked below comes from the QuickTraining product.
        StartPlaying(gold: 1e6);
        Press("BTN_ShelterBuilding");
        // day is one day of earning: experience per second times 86400 seconds. QuickTraining must
        // add at least that.
        double earning = Number("TXT_ShelterBuildingEarnMoneyAmount"), day = RootGame.Instance.EPS * 86400;
        Press("BTN_ChangeGameState", "BTN_Depot");
        var bought = new[] { "QuickTraining", "SkillsManual", "SkillsDigest", "X3Multiplier", "X12Multiplier" };
        // Bars are set to the five products' prices, read from their own cost labels, plus 200, so
        // exactly 200 remain after buying them all.
        RootGame.Instance.PlatinumBars = 200 + bought.Sum(p => Number("EL_" + p + "/TXT_BuyCost"));

        Press("BTN_QuickTrainingBuy");
        Assert.True(day > 0 && GP.Currency.Exp >= day);
        Assert.Equal(Format(GP.Currency.Exp), Driver.Text("TXT_Exp"));
        Press("BTN_SkillsManualBuy", "BTN_SkillsDigestBuy", "BTN_X3MultiplierBuy", "BTN_X12MultiplierBuy");
        // The learning-time divider is compared with 1.21 to the fourth power (about 2.1436) to
        // four decimal places.
        Assert.Equal(MathF.Pow(1.21f, 4), GP.Depot.LearningTimeDivider, 4);
        // 15 is 3 + 12, so the two multiplier products add rather than multiply (3 × 12 would be
        // 36).
        Assert.Equal(15, GP.Depot.ExpProfitMultiplier);
        Assert.Equal(earning * 15, Number("TXT_ShelterBuildingEarnMoneyAmount"));
        Assert.Equal("200", Driver.Text("TXT_PB"));

        // Refused: a platinum reset with no sages to claim, and a product dearer than the bars left.
        Press("BTN_PlatinumResetBuy", "BTN_FastTrainingBuy");
        // Both refused purchases leave the 200 bars as they were.
        Assert.Equal("200", Driver.Text("TXT_PB"));
        // Experience is added so that a platinum reset now has sages to grant.
        RootGame.Instance.IncreaseExp(4e15);
        double pending = RootGame.Instance.SagesOnResetCount;
        Press("BTN_PlatinumResetBuy");
        // 200 of the 200 bars are spent, leaving 0, and the trophy then adds 5.
        Assert.Equal((pending, 5), (GP.Sages.Count, GP.Currency.PlatinumBars)); // and the first restart's trophy
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Several combat products close the Depot when bought, so the tests reopen it through the menu
    /// each time.
    /// </summary>
    static void OpenDepotCombatTab() => Press("BTN_ChangeGameState", "BTN_Depot", "BTN_DepotCombat");

    [Fact]
    public void DepotCombatProductsActOnTheFight()
    {
        StartPlaying(1e6, 1e4);
        RootGame.Instance.PlatinumBars = 1000;
        SwipeToCombat();
        OpenDepotCombatTab();
        // The expected gold is the current gold plus the package's amount, read before buying.
        double gold = GP.Currency.Gold + RootGame.Instance.Enemy.HiddenPackageGold;
        Assert.Contains(Format(RootGame.Instance.Enemy.HiddenPackageGold), Driver.Text("EL_HiddenPackage/TXT_Description"));
        Press("BTN_HiddenPackageBuy");
        Assert.Equal(Format(gold), Driver.Text("TXT_GI"));

        Press("BTN_HeadshotBuy");
        // Headshot closes the Depot and kills the current enemy, which makes the lifetime kill
        // count 1.
        Assert.Equal((false, 1), (Shown("Depot"), GP.Statistics.LifetimeMobsKilled));
        OpenDepotCombatTab();
        Press("BTN_GoingNutsBuy");
        Assert.Equal(Hero.EAttackType.AutoManual, RootGame.Instance.Hero.AttackType);
        OpenDepotCombatTab();
        double bars = GP.Currency.PlatinumBars;
        // A second Going Nuts while the first is active is refused, and the bars compared below
        // prove nothing was charged.
        Press("BTN_GoingNutsBuy");
        Assert.Equal(bars, GP.Currency.PlatinumBars);
        Press("BTN_InnerRageBuy");
        Assert.False(Shown("Depot"));
        // Inner Rage is accepted, closes the Depot and costs exactly its label's price.
        Assert.Equal(bars - Number("EL_InnerRage/TXT_BuyCost"), GP.Currency.PlatinumBars);

        // Refresh Boosters: refused while a booster works, then ends its cooldown for the cooldown's price.
        Press("BTN_Boosters", "BTN_BoosterDeadshotBuy", "BTN_Boosters", "BTN_Deadshot");
        // The booster list is indexed by casting the booster's enum value to int.
        var deadshot = RootGame.Instance.boostersList[(int)Booster.EType.Deadshot];
        OpenDepotCombatTab();
        bars = GP.Currency.PlatinumBars;
        Press("BTN_RefreshBoostersBuy");
        // While Deadshot is still working, the refresh is refused and the bars are unchanged.
        Assert.Equal(bars, GP.Currency.PlatinumBars);
        // Three seconds of frames take Deadshot from working into its cooldown, which the refresh
        // needs.
        Driver.Run(3);
        Assert.Equal(Booster.EState.Cooldown, deadshot.State);
        // The cost label shows CooldownRefreshPrice through plain ToString, not the amount format.
        Assert.Equal(deadshot.CooldownRefreshPrice.ToString(), Driver.Text("EL_RefreshBoosters/TXT_BuyCost"));
        Press("BTN_RefreshBoostersBuy");
        Assert.Equal((Booster.EState.Off, bars - deadshot.CooldownRefreshPrice), (deadshot.State, GP.Currency.PlatinumBars));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void RewardedAdDoublesEarningsForFourHoursAndUsesAPerk()
    {
        StartPlaying(1e6, 1e6);
        double earning = Number("TXT_ShelterBuildingEarnMoneyAmount");
        Press("BTN_AdvertisingUsual");
        // The prompt counts 6 perks before the first watch, and watching leaves 5.
        Assert.Contains(">6<", Driver.Text("Pre/TXT_PerksAvailable"));
        Press("BTN_Sure");

        Assert.Contains(">5<", Driver.Text("Post/TXT_YouHave"));
        // The ad doubles both the skill earning and the gold from enemies.
        Assert.Equal(2 * earning, Number("TXT_ShelterBuildingEarnMoneyAmount"));
        Assert.Equal(2, RootGame.Instance.EnemyGoldProfitMultiplier);
        // The boost lasts four hours (14400 s); a moment has already passed, so the timer reads
        // 03:59 and some seconds.
        Assert.StartsWith("03:59:", Driver.Text("BTN_AdvertisingUsual/TXT_Timer"));
        var reminder = Assert.Single(AndroidNotificationManager.Instance.Scheduled);
        // Exactly one reminder is scheduled, for the moment the 14400-second boost ends.
        Assert.Equal((14400, "Your 2x bonus has expired! Press here to reactivate!"), (reminder.Seconds, reminder.Message));
        Press("Ads/BTN_Exit");
        SwipeToCombat();
        // With one perk left, watching from combat uses it up and adds four more hours, so the
        // timer reads 07:59.
        GP.Ads.PerksAvailable = 1;
        Press("BTN_AdvertisingCombat", "BTN_Sure");
        Assert.True(Shown("NoPerksLeft"));
        Assert.StartsWith("07:59:", Driver.Text("BTN_AdvertisingCombat/TXT_Timer"));
        Press("Ads/BTN_Exit", "BTN_AdvertisingCombat");
        Assert.True(Shown("NoPerksLeft"));
        // With no perks left, the confirm button can no longer be clicked.
        Assert.False(Driver.Click("BTN_Sure"));
        Press("Ads/BTN_Exit");

        // The boost ends with the timer, and the perks come back.
        GP.Ads.Timer = 1;
        Driver.Run(1.5f);
        Assert.Equal("00:00:00", Driver.Text("BTN_AdvertisingCombat/TXT_Timer"));
        Assert.Equal(earning, Number("TXT_ShelterBuildingEarnMoneyAmount"));
        // When the boost ends, its flag clears and the perks return to 6.
        Assert.Equal((false, 6), (GP.Ads.WasBoost, GP.Ads.PerksAvailable));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void WelcomeBackAfterQuittingAddsWhatWasEarnedOffline()
    {
        StartPlaying(1e6, 1e6);
        HireTrainerAndPartner();
        // Quitting saves once. The exit time is then moved two hours back and saved again, so the
        // next start sees a two-hour absence.
        EngineHost.Quit();
        // The time is stored as DateTime.ToBinary's long value.
        GP.Common.GameExitOrSuspendDateTime = DateTime.Now.AddHours(-2).ToBinary();
        RootBase.Instance.MobileSaveData();
        // Gold and experience are read after the save, as the amounts that offline earnings are
        // added onto.
        double gold = GP.Currency.Gold, exp = GP.Currency.Exp;

        Driver.StartGame(newGame: false);

        Assert.True(Shown("EarnedOffline"));
        Assert.Contains(">2</color> hours", Driver.Text("TXT_WasOfflineTime"));
        double goldEarned = GP.Currency.Gold - gold, expEarned = GP.Currency.Exp - exp;
        Assert.True(goldEarned > 0 && expEarned > 0);
        // The offline earnings are the loaded amounts minus the saved ones, shown in the game's
        // amount format.
        Assert.Contains(">" + Format(goldEarned) + " Gold Bars<", Driver.Text("TXT_EarnedOfflineGold"));
        Assert.Equal(Format(expEarned) + " Experience Points", Driver.Text("TXT_EarnedOfflineExp"));
        Press("BTN_EarnedOfflineClose");
        Assert.True(!Shown("EarnedOffline") && RootGame.Instance.State == EState.Game);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void WelcomeBackOnResumeOnlyAfterMoreThan120Seconds()
    {
        StartPlaying(1e6, 1e6);
        HireTrainerAndPartner();
        // 100 seconds is under the 120-second threshold and 1800 is over it, so the panel should
        // appear only on the second pass.
        foreach (var away in new[] { 100, 1800 })
        {
            EngineHost.Pause(true);
            // The exit time is moved between pause and resume, so the resume measures the absence
            // from it.
            GP.Common.GameExitOrSuspendDateTime = DateTime.Now.AddSeconds(-away).ToBinary();
            EngineHost.Pause(false);
            // A tenth of a second of frames lets the panel appear before it is checked.
            Driver.Run(0.1f);
            Assert.Equal(away > 120, Shown("EarnedOffline"));
        }
        // The last absence, 1800 seconds, is shown as 30 minutes.
        Assert.Contains(">30</color> minutes", Driver.Text("TXT_WasOfflineTime"));
        // Watching an ad from the offline panel closes that panel and opens the ads view.
        Press("BTN_AdvertisingUsualOffline");
        Assert.True(Shown("Ads") && !Shown("EarnedOffline"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ResetProgressWipesTheSaveAndStartsANewGame()
    {
        StartInCombat(1e6);
        // The tap multiplier before any booster is the value the reset must bring back.
        var tap = RootGame.Instance.HeroTapDamageMultiplier;
        Press("BTN_Boosters", "BTN_BoosterSmokinBarrellBuy", "BTN_BoostersExit", "BTN_SmokinBarrell");
        Assert.True(RootGame.Instance.HeroTapDamageMultiplier > tap);
        RootGame.Instance.PlatinumBars = 70;
        // The pause writes a save with the booster and the 70 bars, so there is data for the reset
        // to wipe.
        EngineHost.Pause(true);
        Press("BTN_ChangeGameState", "BTN_Settings", "BTN_ResetProgress", "BTN_ResetNo");
        Assert.False(Shown("ResetProgressScreen"));
        Press("BTN_ResetProgress", "BTN_ResetExit");
        // Answering No or leaving the screen closes it and keeps the 70 bars.
        Assert.False(Shown("ResetProgressScreen") || Driver.Text("TXT_PB") != "70");

        Press("BTN_ResetProgress", "BTN_ResetYes");
        Driver.Run(1);

        // The save entry is empty after the reset.
        Assert.Equal("", PlayerPrefs.GetString("UPrepperData", ""));
        // The new game starts with 0 bars, the intro screen and the tutorial not yet started.
        Assert.Equal(("0", true, false), (Driver.Text("TXT_PB"), Shown("IntroScreen"), GP.Common.IsTutorialStarted));
        Assert.Equal(tap, RootGame.Instance.HeroTapDamageMultiplier);
        Assert.Empty(EngineHost.Errors);
    }
}
