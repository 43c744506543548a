/*
 * Drives the game scene through the static Player helpers and Driver to check the skill economy:
 * learning cycles that pay experience, buying levels under the bulk selector, hiring trainers,
 * cash and sages upgrades, trophies, alert badges, statistics and the hero stats panel. Most tests
 * call StartPlaying with an amount of starting experience, press buttons by object name, advance
 * game time with Driver.Run, and read either label text or RootGame and RootBase.GP state. Every
 * test ends by requiring EngineHost.Errors to be empty, so any error logged along the way fails
 * it.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

// Issue 5: the skill jobs (learning, levels, trainers, upgrades, trophies, badges, statistics, hero stats).
public class SkillTests
{
    [Fact]
    public void LearningASkillPaysItsEarningsWhenTheCycleEnds()
    {
        StartPlaying();
        // The payout per cycle is read from the label before anything happens, so the later checks
        // compare against what the screen showed.
        double earn = Number("TXT_ShelterBuildingEarnMoneyAmount");

        // Pressing the skill starts one learning cycle. Nothing is paid after a quarter second,
        // and one payout shows by 0.75 seconds in total, so the cycle ends between those two
        // points.
        Press("BTN_ShelterBuilding");
        Driver.Run(0.25f);
        Assert.Equal("0", Driver.Text("TXT_Exp"));
        Driver.Run(0.5f);
        Assert.Equal(Format(earn), Driver.Text("TXT_Exp"));
        // Two more seconds add nothing, because without a hired trainer the skill stops after its
        // one cycle and the balance still equals a single payout.
        Driver.Run(2);
        Assert.Equal(earn, RootBase.GP.Currency.Exp);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BuyingSkillLevelsSpendsExperienceAndTheBulkSelectorChangesTheCost()
    {
        StartPlaying(1000);
        // The next level's cost and the payout are read before buying. The skill starts at level
        // 1, so one purchase makes the count 2 and doubles the payout.
        double cost = Number("TXT_ShelterBuildingBuy"), earn = Number("TXT_ShelterBuildingEarnMoneyAmount");

        Press("BTN_ShelterBuildingBuy");
        Assert.Equal("2", Driver.Text("TXT_ShelterBuildingCount"));
        Assert.Equal(2 * earn, Number("TXT_ShelterBuildingEarnMoneyAmount"));
        Assert.Equal(Format(1000 - cost), Driver.Text("TXT_Exp"));

        double single = Number("TXT_ShelterBuildingBuy");
        Assert.Equal("x1", Driver.Text("TXT_BuyInBulkValue"));
        Assert.Equal("x1", Driver.Text("TXT_ShelterBuildingBuyRatio"));
        // Each press moves the selector one step, and the label beside the skill mirrors it.
        Press("BTN_BuyInBulk");
        Assert.Equal("x10", Driver.Text("TXT_BuyInBulkValue"));
        Assert.Equal("x10", Driver.Text("TXT_ShelterBuildingBuyRatio"));
        // Level prices grow, so ten levels cost more than ten times the first one.
        Assert.True(Number("TXT_ShelterBuildingBuy") > 10 * single);
        // Two more presses reach Max, whose price must fit within the experience on hand.
        Press("BTN_BuyInBulk", "BTN_BuyInBulk");
        Assert.Equal("Max", Driver.Text("TXT_BuyInBulkValue"));
        Assert.True(Number("TXT_ShelterBuildingBuy") <= RootBase.GP.Currency.Exp);
        // Under Max the ratio label reads, for example, x37; Substring(1) drops the leading x to
        // leave the level count.
        int max = int.Parse(Driver.Text("TXT_ShelterBuildingBuyRatio").Substring(1));

        Press("BTN_ShelterBuildingBuy");
        // The count was 2, so buying at Max adds exactly the displayed number of levels.
        Assert.Equal((2 + max).ToString(), Driver.Text("TXT_ShelterBuildingCount"));
        // The Max count follows experience as it comes in.
        RootGame.Instance.IncreaseExp(1e6);
        Assert.True(int.Parse(Driver.Text("TXT_ShelterBuildingBuyRatio").Substring(1)) > max);
        // One press past Max wraps the selector back to x1.
        Press("BTN_BuyInBulk");
        Assert.Equal("x1", Driver.Text("TXT_ShelterBuildingBuyRatio"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AHiredTrainerKeepsItsSkillLearningAndTheInfoPopupOpensAndCloses()
    {
        StartPlaying(1500);
        Press("BTN_SkillTrainersTB");
        // The expected balance is computed from the hire price at index 0 of sTrainList, taken
        // here as this button's trainer.
        double exp = 1500 - RootGame.Instance.sTrainList[0].ExpNeedToHire;

        Press("BTN_BearGrillsHire");
        Assert.Equal(Format(exp), Driver.Text("TXT_Exp"));
        Assert.True(Shown("EL_BearGrills/IMG_Hired"));
        Assert.False(Shown("BTN_BearGrillsHire"));
        // With the trainer hired the skill keeps cycling. At least three payouts in two seconds
        // means each cycle lasts at most two thirds of a second.
        Driver.Run(2);
        Assert.True(RootBase.GP.Currency.Exp >= exp + 3 * Number("TXT_ShelterBuildingEarnMoneyAmount"));

        // The info popup takes its name and skill text from the same trainer's labels.
        Press("BTN_MickeyHawkSkills");
        Assert.True(Shown("SkillTrainersInfo"));
        Assert.Equal(Driver.Text("TXT_MickeyHawkName"), Driver.Text("SkillTrainersInfo/TXT_Name"));
        Assert.Equal(Driver.Text("TXT_MickeyHawkDescription"), Driver.Text("SkillTrainersInfo/TXT_Skill"));
        var mickey = Driver.Text("SkillTrainersInfo/TXT_Description");
        Press("SkillTrainersInfo/BTN_Exit");
        Assert.False(Shown("SkillTrainersInfo"));

        // Opening another trainer must replace the description, not keep the previous one.
        Press("BTN_DaveCantersSkills");
        Assert.DoesNotContain(mickey, Driver.Text("SkillTrainersInfo/TXT_Description"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ACashUpgradeMultipliesItsSkillAndMakesWayForTheNextRow()
    {
        StartPlaying(20000);
        double earn = Number("TXT_ShelterBuildingEarnMoneyAmount");
        Press("BTN_UpgradesTB");
        double price = RootGame.Instance.upgradesAcList[0].Price;

        // Buying spends the price and doubles the payout. It removes the bought row and appends
        // the row indexed 16 from the data, so the list still holds 16 rows.
        Press("BTN_UpgradeACShelterBuilding0Buy");
        Assert.Equal(Format(20000 - price), Driver.Text("TXT_Exp"));
        Assert.Equal(2 * earn, Number("TXT_ShelterBuildingEarnMoneyAmount"));
        Assert.Null(Driver.Find("EL_UpgradeACShelterBuilding0"));
        Assert.Equal("REINFORCED WALLS", Driver.Text("EL_UpgradeACShelterBuilding16/TXT_Name"));
        Assert.Equal(16, Driver.Find("Upgrades/ScrollContentAC").transform.childCount);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ASagesUpgradeGivesFreeLevelsForSages()
    {
        StartPlaying();
        // Sages are set directly so the sages upgrade is affordable; the combat tab lists those
        // upgrades.
        RootGame.Instance.SagesCount = 3000;
        Press("BTN_UpgradesTB", "BTN_UpgradesCombat");
        Assert.True(Shown("EL_UpgradeTTForaging1"));

        // The purchase spends sages, grants ten free levels to a skill that was closed and opens
        // it, then swaps in the next row.
        Press("BTN_UpgradeTTForaging1Buy");
        Assert.Equal(3000 - RootGame.Instance.upgradesTtList[1].Price, RootBase.GP.Sages.Count);
        Assert.Equal("10", Driver.Text("TXT_ForagingCount"));
        Assert.True(Driver.Find("UI_ForagingOpened").activeSelf);
        Assert.Null(Driver.Find("EL_UpgradeTTForaging1"));
        Assert.True(Shown("EL_UpgradeTTShelterBuilding16"));

        // Ten bought levels on top of the free ones: x1 prices the next from the bought count, as Max does.
        RootGame.Instance.Exp = 1e6;
        // With plenty of experience this sequence leaves upgrades, switches to x10 and buys ten
        // levels. Three more presses then wrap the selector back to x1, where the next single
        // price is read.
        Press("BTN_UpgradesExit", "BTN_BuyInBulk", "BTN_ForagingBuy", "BTN_BuyInBulk", "BTN_BuyInBulk", "BTN_BuyInBulk");
        double single = Number("TXT_ForagingBuy");
        RootGame.Instance.Exp = 0;
        // With experience at zero, three presses land on Max. Max can afford nothing here, and it
        // must fall back to one level priced exactly as x1 priced it.
        Press("BTN_BuyInBulk", "BTN_BuyInBulk", "BTN_BuyInBulk");
        Assert.Equal("x1", Driver.Text("TXT_ForagingBuyRatio"));
        Assert.Equal(single, Number("TXT_ForagingBuy"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ASkillTrophyRewardsItsSkillAndItsNotificationOpensTheTrophiesPanel()
    {
        StartPlaying(1000);
        // LearningTime is read first because the trophy reward halves it.
        float time = RootGame.Instance.sList[0].LearningTime;
        var goal = Driver.Text("EL_Trophy_ShelterBuilding/TXT_Name");

        // Buying at x10 from level 1 takes the count to 11, which the assertions show completes
        // the trophy's current tier.
        Press("BTN_BuyInBulk", "BTN_ShelterBuildingBuy");
        Assert.True(Shown("ThophyNotification"));
        // The notification reuses the trophy name, with Buy swapped for Collected:.
        Assert.Equal(goal.Replace("Buy", "Collected:"), Driver.Text("TXT_TrophyName"));
        Assert.Equal(time / 2, RootGame.Instance.sList[0].LearningTime);
        Assert.Equal("2/5", Driver.Text("EL_Trophy_ShelterBuilding/TXT_CommonProgress"));

        // The notification button hides itself and opens the trophies panel on the skills tab. The
        // combat tab then swaps in the lifetime trophies.
        Press("BTN_TrophyNotification");
        Assert.False(Shown("ThophyNotification"));
        Assert.True(Shown("EL_Trophy_ShelterBuilding"));
        Press("BTN_TrophiesCombat");
        Assert.True(Shown("EL_Trophy_TapTimes"));
        Assert.False(Shown("EL_Trophy_ShelterBuilding"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ALifetimeTrophyPaysPlatinum()
    {
        StartInCombat();
        var reward = Driver.Text("EL_Trophy_TapTimes/TXT_Reward");
        // The tap counter is set one short so that a single tap completes the tier.
        RootBase.GP.Statistics.TapTimes = 99;

        Driver.Tap(new Vector2(360, 640));
        // Compares the reward text with the balance, which holds only if platinum was zero before
        // the tap.
        Assert.Equal("Get " + Driver.Text("TXT_PB"), reward);
        Assert.True(Shown("ThophyNotification"));
        Assert.True(Shown("IMG_Platinum"));
        Assert.Equal("2/5", Driver.Text("EL_Trophy_TapTimes/TXT_CommonProgress"));
        // The notification closes by itself within three seconds.
        Driver.Run(3);
        Assert.False(Shown("ThophyNotification"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BadgesLightWhenSomethingBecomesAffordableAndGoOffWhenItsPanelOpens()
    {
        StartPlaying();
        Assert.False(Shown("IMG_SkillTrainersAlert"));
        // Adding exactly the first cash upgrade's price makes it affordable, and one frame lets
        // both badges refresh.
        RootGame.Instance.IncreaseExp(RootGame.Instance.upgradesAcList[0].Price);
        Driver.Run(Driver.Frame);
        Assert.True(Shown("IMG_SkillTrainersAlert"));
        Assert.True(Shown("IMG_UpgradesAlert"));

        // Opening each panel clears its own badge.
        Press("BTN_SkillTrainersTB");
        Assert.False(Shown("IMG_SkillTrainersAlert"));
        Press("BTN_UpgradesTB");
        Assert.False(Shown("IMG_UpgradesAlert"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void StatisticsShowTheFiguresAndFollowPlay()
    {
        StartPlaying(1000);
        // The second tab press closes the trainers panel; the statistics screen is reached through
        // the game state and settings buttons.
        Press("BTN_SkillTrainersTB", "BTN_BearGrillsHire", "BTN_SkillTrainersTB");
        Press("BTN_ChangeGameState", "BTN_Settings", "BTN_Statistics");
        Assert.True(Shown("UI_Statistics"));
        Driver.Run(0.1f);
        Assert.Equal(Driver.Text("TXT_ShelterBuildingCount"), Driver.Text("TXT_SkillUpgradesValue"));
        double total = RootBase.GP.Currency.TotalExp;

        Driver.Run(2);
        // TotalExp keeps growing with the trainer's payouts, at least three in two seconds, and
        // the label follows it.
        Assert.True(RootBase.GP.Currency.TotalExp >= total + 3 * Number("TXT_ShelterBuildingEarnMoneyAmount"));
        Assert.Equal(Format(RootBase.GP.Currency.TotalExp), Driver.Text("TXT_TotalExpEarnedValue"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void HeroStatsShowLevelAndExperiencePerSecondAndTheTabsSwitch()
    {
        StartPlaying(1000);
        // The hired trainer keeps experience flowing, and one second lets the open panel refresh.
        Press("BTN_SkillTrainersTB", "BTN_BearGrillsHire", "BTN_HeroStats");
        Assert.True(Shown("HeroStats"));
        Driver.Run(1);
        Assert.Equal(RootBase.GP.Combat.HeroLevel.ToString(), Driver.Text("HeroStats/TXT_Level"));
        Assert.Equal(Driver.Text("TXT_CityValue"), Driver.Text("HeroStats/TXT_Location"));
        Assert.Equal(Driver.Text("TXT_DpsValue").Trim(), Driver.Text("HeroStats/TXT_DamagePerSec"));
        var skill = RootGame.Instance.sList[0];
        // Experience per second is the first skill's payout divided by its learning time, shown to
        // two decimals.
        Assert.Equal((skill.EarnExp / skill.LearningTime).ToString("0.00"), Driver.Text("HeroStats/TXT_ExpPerSec"));

        // Tab selection is checked by text colour: the selected colour moves from one tab label to
        // the other.
        var head = Driver.Find("TXT_HeroStatsHead").GetComponent<Text>();
        var chest = Driver.Find("TXT_HeroStatsChest").GetComponent<Text>();
        Press("BTN_HeroStatsChest");
        var selected = chest.color;
        Assert.NotEqual(selected, head.color);
        Press("BTN_HeroStatsHead");
        Assert.Equal(selected, head.color);
        Assert.NotEqual(selected, chest.color);
        Press("BTN_HeroStatsExit");
        Assert.False(Shown("HeroStats"));
        Assert.Empty(EngineHost.Errors);
    }

    // Rule: every shop here does nothing when its currency is short.
    [Fact]
    public void TooLittleCurrencyBuysNothing()
    {
        // Three experience is short of every price pressed here, so no purchase may change any
        // state.
        StartPlaying(3);
        Press("BTN_ShelterBuildingBuy", "BTN_SkillTrainersTB", "BTN_BearGrillsHire");
        Press("BTN_UpgradesTB", "BTN_UpgradeACShelterBuilding0Buy", "BTN_UpgradesCombat", "BTN_UpgradeTTForaging1Buy");
        Assert.Equal("1", Driver.Text("TXT_ShelterBuildingCount"));
        Assert.True(Driver.Find("BTN_BearGrillsHire").activeSelf);
        Assert.NotNull(Driver.Find("EL_UpgradeACShelterBuilding0"));
        Assert.NotNull(Driver.Find("EL_UpgradeTTForaging1"));
        Assert.Equal("0", Driver.Text("TXT_ForagingCount"));
        Assert.Equal(3, RootBase.GP.Currency.Exp);
        Assert.Empty(EngineHost.Errors);
    }

    // Rule: at the end of the upgrade data a purchase still applies its effect, and no row comes twice.
    [Fact]
    public void TheLastUpgradeRowsAreReplacedByNothing()
    {
        StartPlaying(1e18);
        Press("BTN_UpgradesTB");
        var rows = Driver.Find("Upgrades/ScrollContentAC").transform;
        // Each pass buys the first visible row, which pulls in one more data row. For example, 40
        // data rows with 16 shown take 24 passes, after which nothing is left to append.
        int data = RootGame.Instance.cashUpgrades.dataArray.Length, shown = rows.childCount;
        for (int i = 0; i < data - shown; i++)
            Press("BTN_" + rows.GetChild(0).name.Substring(3) + "Buy");
        var skill = RootGame.Instance.sList[(int)Skill.EType.WeaponMaking];
        // The expected multiplier is computed before buying the row indexed 8, which no longer has
        // a successor to show.
        double multiplier = skill.upgradesProfitMultiplier * RootGame.Instance.upgradesAcList[8].Multiplier;

        Press("BTN_UpgradeACWeaponMaking8Buy");
        // The list shrinks by one instead of refilling, and no name repeats.
        Assert.Equal(shown - 1, rows.childCount);
        Assert.Equal(rows.childCount, rows.Cast<Transform>().Select(t => t.name).Distinct().Count());
        Assert.Equal(multiplier, skill.upgradesProfitMultiplier);

        // The same at the end of the sages upgrades, whose last row raises the sages' effectiveness.
        RootGame.Instance.SagesCount = 1e9;
        Press("BTN_UpgradesCombat");
        rows = Driver.Find("Upgrades/ScrollContentTT").transform;
        data = RootGame.Instance.sagesUpgrages.dataArray.Length;
        shown = rows.childCount;
        for (int i = 0; i < data - shown; i++)
            Press("BTN_" + rows.GetChild(0).name.Substring(3) + "Buy");
        double effectiveness = RootGame.Instance.SagesEffectiveness;
        // Buying the last visible row raises effectiveness by 0.05, checked to six decimal places.
        Press("BTN_" + rows.GetChild(shown - 1).name.Substring(3) + "Buy");
        Assert.Equal(shown - 1, rows.childCount);
        Assert.Equal(effectiveness + 0.05, RootGame.Instance.SagesEffectiveness, 6);
        Assert.Empty(EngineHost.Errors);
    }

    // Rule: a trainer hired before its skill is bought starts the skill learning as soon as it is bought.
    [Fact]
    public void ATrainerHiredForAClosedSkillStartsItWhenBought()
    {
        StartPlaying(20000);
        // The second trainer is hired while the second skill is still closed, so that skill is not
        // learning yet.
        Press("BTN_SkillTrainersTB", "BTN_MickeyHawkHire", "BTN_SkillTrainersTB");
        Assert.False(RootGame.Instance.sList[1].isLearning);
        double exp = RootBase.GP.Currency.Exp - Number("TXT_ForagingBuyFirstTimeCost");

        // Pressing the closed panel buys the skill and the trainer runs it at once. Two cycles
        // plus a tenth of a second must yield at least two payouts.
        Press("UI_ForagingClosedCanBuy");
        Assert.True(Shown("UI_ForagingOpened"));
        Driver.Run(RootGame.Instance.sList[1].LearningTime * 2 + 0.1f);
        Assert.True(RootBase.GP.Currency.Exp >= exp + 2 * Number("TXT_ForagingEarnMoneyAmount"));
        Assert.Empty(EngineHost.Errors);
    }
}
