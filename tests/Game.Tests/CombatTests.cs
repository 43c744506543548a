using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class CombatTests
{
    /// <summary>
    /// All hitting taps land here; the touch-band test shows taps at y 100 and 1100 do no damage.
    /// </summary>
    static readonly Vector2 Middle = new Vector2(360, 640);

    /// <summary>
    /// Reads the current state of animator layer 0 by its name.
    /// </summary>
    static bool TitlePlays(string state) => Driver.Find("BossTitle").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

    // Brings the game to the last stage of a city with nine mobs down, then kills the tenth and the boss.
    static void ClearCity(int city, int heroLevel)
    {
        RootBase.GP.Combat.CityLevel = city;
        // Stage is set to the count the city requires, so the boss killed here is the last one the
        // city needs before BTN_GotoNextCity shows.
        RootBase.GP.Combat.Stage = RootGame.Instance.City.StagesCountRequirementForNextCity;
        RootBase.GP.Combat.MobsKilledInStage = 9;
        RootBase.GP.Combat.HeroLevel = heroLevel;
        // With nine counted, this kill is the tenth and brings the boss; the second Kill takes the
        // boss.
        Kill();
        Kill();
        Assert.True(Shown("BTN_GotoNextCity"));
    }

    [Fact]
    public void ASwipeSlidesBetweenSkillBuildingAndCombat()
    {
        Driver.StartGame();
        Driver.Run(1);
        Driver.Click("BTN_SkipTutorial");
        var skills = Driver.Find("GS_SB").transform;
        var combat = Driver.Find("GS_Combat").transform;
        // Taken before the swipe: afterwards combat sits at this x, and the skill view is one
        // Screen.width to its left.
        float skillsX = skills.position.x;

        SwipeToCombat();
        Assert.Equal(RootGame.ECenterState.Combat, RootGame.Instance.CenterState);
        Assert.Equal(skillsX, combat.position.x);
        Assert.Equal(skillsX - Screen.width, skills.position.x);
        Assert.True(Shown("TXT_DpsValue") && Shown("UI_BottomBar") && Shown("BTN_Weapons"));

        // A 500 px left-to-right drag inside the middle band goes back to skill building.
        Driver.Swipe(new Vector2(100, 640), new Vector2(600, 640));
        Assert.Equal(RootGame.ECenterState.SkillBuilding, RootGame.Instance.CenterState);
        Assert.Equal(skillsX, skills.position.x);
        Assert.False(Shown("TXT_DpsValue") || Shown("UI_BottomBar") || Shown("BTN_Weapons"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TapsHitTheEnemyAndAKillBringsAGoldCoin()
    {
        StartInCombat();
        string fullHealth = Driver.Text("TXT_Health");
        // Eight taps a second (no critical under this seed): the DPS label counts them per second.
        Random.InitState(1);
        for (int i = 0; i < 8; i++)
        {
            Driver.Tap(Middle);
            // At 0.05 s apart, all eight taps fall within one second, so the DPS label reads 8 ×
            // Damage2 with a leading space.
            Driver.Run(0.05f);
        }
        Assert.NotEqual(fullHealth, Driver.Text("TXT_Health"));
        Assert.True(Driver.Find("IMG_Health").GetComponent<Image>().fillAmount < 1f);
        Assert.Equal(" " + Format(8 * RootGame.Instance.Hero.Damage2), Driver.Text("TXT_DpsValue"));
        Assert.Equal(8, RootBase.GP.Statistics.TapTimes);

        // Seed 7 gives a critical within 100 taps; the loop reads the floating numbers before Run,
        // so the text is still there.
        Random.InitState(7);
        bool crit = false;
        for (int i = 0; i < 100 && !crit; i++)
        {
            Driver.Tap(Middle);
            crit = Driver.Find("FloatingNumbers").GetComponentsInChildren<Text>().Any(t => t.text.EndsWith(" CRIT!"));
            Driver.Run(0.05f);
        }
        Assert.True(crit);

        // At level 60 one tap kills, as the counter check below shows.
        RootBase.GP.Combat.HeroLevel = 60;
        string kills = Driver.Text("TXT_EnemyCounter"), gold = Driver.Text("TXT_GI");
        Driver.Tap(Middle);
        Assert.Equal(1, Driver.Find("GoldSpawnPoint").transform.childCount);
        Assert.Equal(gold, Driver.Text("TXT_GI"));
        Assert.NotEqual(kills, Driver.Text("TXT_EnemyCounter"));
        // The coin is gone after 1.2 s, and only then does TXT_GI show the new gold.
        Driver.Run(1.2f);
        Assert.Equal(0, Driver.Find("GoldSpawnPoint").transform.childCount);
        Assert.Equal(RootGame.Instance.ChangeResourceAmountFormat(RootBase.GP.Currency.Gold), Driver.Text("TXT_GI"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheTenthKillBringsABossWithACountdown()
    {
        StartInCombat();
        RootBase.GP.Combat.HeroLevel = 60;
        for (int i = 0; i < 10; i++)
            Kill();
        Assert.True(Shown("TXT_BossTimer") && Shown("BTN_LeaveBattle") && Shown("TXT_MiniBoss") && TitlePlays("MiniBoss"));
        string boss = Driver.Text("TXT_Name");

        // The countdown shows by 27 s, and by 31 s the boss fight has failed.
        Driver.Run(27);
        Assert.True(Shown("TXT_BossCountdown"));
        Driver.Run(4);
        Assert.True(Shown("BTN_StartBattle") && !Shown("TXT_BossTimer") && TitlePlays("BattleFailed"));

        // Restarting the fight brings back the same boss.
        Assert.True(Driver.Click("BTN_StartBattle"));
        Assert.Equal(boss, Driver.Text("TXT_Name"));
        Assert.True(Driver.Click("BTN_LeaveBattle"));
        Assert.True(Shown("BTN_StartBattle"));

        Driver.Click("BTN_StartBattle");
        // Beating the boss moves to stage 2 and resets the counter to 0/10.
        Kill();
        Assert.Equal(2, RootBase.GP.Combat.Stage);
        Assert.Equal("2", Driver.Text("TXT_StageValue"));
        Assert.Equal("0/10", Driver.Text("TXT_EnemyCounter"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheNextCityAsksForExperienceThenMovesOn()
    {
        StartInCombat();
        ClearCity(1, 100);
        string city = Driver.Text("TXT_CityValue");

        Assert.True(Driver.Click("BTN_GotoNextCity") && Shown("NextCityRequirements"));
        // The message names the missing amount: requirement minus TotalExp, in the resource
        // format.
        string needed = RootGame.Instance.ChangeResourceAmountFormat(RootGame.Instance.City.ExpRequirementForNextCity - RootBase.GP.Currency.TotalExp);
        Assert.Contains(needed, Driver.Text("TXT_NextCityRequirements"));
        Driver.Click("BTN_NextCityRequirementsOK");
        Assert.False(Shown("NextCityRequirements"));
        Driver.Click("BTN_GotoNextCity");
        RootGame.Instance.IncreaseExp(RootGame.Instance.City.ExpRequirementForNextCity - RootBase.GP.Currency.TotalExp);
        Assert.False(Shown("NextCityRequirements"));

        // Both No and Exit close the confirmation without changing city.
        foreach (var close in new[] { "BTN_GotoNo", "BTN_GotoExit" })
        {
            Driver.Click("BTN_GotoNextCity");
            Assert.True(Shown("GotoNextCityScreen"));
            Driver.Click(close);
            Assert.False(Shown("GotoNextCityScreen"));
        }
        var music = MusicSingleton.Instance.myAudio;
        var tracks = Resources.LoadAll<AudioClip>("Music");
        // The first city plays tracks[0]; cities past the last track wrap around by
        // CurrentCityIndex % tracks.Length.
        Assert.Same(tracks[0], music.clip);
        Driver.Click("BTN_GotoNextCity");
        Assert.True(Driver.Click("BTN_GotoYes"));
        Assert.False(music.isPlaying);
        Assert.NotEqual(city, Driver.Text("TXT_CityValue"));
        // The top label shows the city name upper-cased, and the flash screen shows it as it is.
        Assert.Equal(RootGame.Instance.City.CurrentCityName.ToUpper(), Driver.Text("TXT_CityValue"));
        Assert.True(Shown("NextCityFlashScreen"));
        Assert.Equal(RootGame.Instance.City.CurrentCityName, Driver.Text("TXT_CityName"));

        Assert.True(Driver.Click("BTN_FlashContinue") && !Shown("NextCityFlashScreen"));
        Assert.Equal(EState.Game, RootGame.Instance.State);
        Assert.True(music.isPlaying);
        Assert.Same(tracks[RootGame.Instance.City.CurrentCityIndex % tracks.Length], music.clip);
        Assert.NotSame(tracks[0], music.clip);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheEndsOfThePlotShowTheirOutros()
    {
        StartInCombat();
        ClearCity(23, 1100);
        // Read after ClearCity has set the city level, so it is the requirement for this city.
        RootBase.GP.Currency.TotalExp = RootGame.Instance.City.ExpRequirementForNextCity;
        Driver.Click("BTN_GotoNextCity");
        Driver.Click("BTN_GotoYes");
        // The two message parts swap: only one of them is shown at a time.
        Assert.True(Shown("OutroScreen1") && Shown("OutroScreen1/TXT_Message_Pt1") && !Shown("OutroScreen1/TXT_Message_Pt2"));
        Assert.True(Driver.Click("OutroScreen1/BTN_Message_Pt2"));
        Assert.True(Shown("OutroScreen1/TXT_Message_Pt2") && !Shown("OutroScreen1/TXT_Message_Pt1"));
        Assert.True(Driver.Click("OutroScreen1/BTN_Message_Pt1"));
        Assert.True(Shown("OutroScreen1/TXT_Message_Pt1"));

        Assert.True(Driver.Click("OutroScreen1/BTN_Continue"));
        Assert.False(Shown("OutroScreen1"));
        // Continuing from the outro still completes the move from 23 to 24.
        Assert.Equal(24, RootBase.GP.Combat.CityLevel);
        Assert.Equal(RootGame.Instance.City.CurrentCityName, Driver.Text("TXT_CityName"));
        Driver.Click("BTN_FlashContinue");

        ClearCity(43, 2000);
        RootBase.GP.Currency.TotalExp = RootGame.Instance.City.ExpRequirementForNextCity;
        Driver.Click("BTN_GotoNextCity");
        Driver.Click("BTN_GotoYes");
        Assert.True(Shown("OutroScreen2") && !Shown("OutroScreen1"));
        Assert.True(Driver.Click("OutroScreen2/BTN_Continue"));
        Assert.Equal(44, RootBase.GP.Combat.CityLevel);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheMenuTopBarExitsAndEscapeNavigate()
    {
        Driver.StartGame();
        Driver.Run(1);
        Driver.Click("BTN_SkipTutorial");
        // Menu buttons cannot be clicked in the game view; BTN_ChangeGameState switches by
        // CanvasGroup alpha.
        Assert.True(!Driver.Click("Menu/BTN_Trophies") && Driver.Click("BTN_ChangeGameState"));
        Assert.Equal(1f, Driver.Find("Menu").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(0f, Driver.Find("Game").GetComponent<CanvasGroup>().alpha);
        // Each tuple holds the button, the panel it opens (Rewards opens PromoCodeReaderView) and
        // that panel's exit.
        foreach (var (button, panel, exit) in new[] { ("Trophies", "Trophies", "BTN_TrophiesExit"), ("Upgrades", "Upgrades", "BTN_UpgradesExit"),
            ("SkillTrainers", "SkillTrainers", "BTN_TextTitle_SkillTrainersExit"), ("Sages", "Sages", "BTN_SagesExit"), ("Depot", "Depot", "BTN_DepotExit"),
            ("Settings", "Settings", "BTN_SettingsBack"), ("Rewards", "PromoCodeReaderView", "BTN_PromoExit") })
        {
            Assert.True(Driver.Click("Menu/BTN_" + button) && Shown(panel) && !Shown("Skilles"));
            Assert.True(Driver.Click(exit) && !Shown(panel) && Shown("Skilles"));
            Assert.Equal(EState.Menu, RootGame.Instance.State);
        }
        Driver.Click("BTN_ChangeGameState");
        Assert.Equal(EState.Game, RootGame.Instance.State);

        foreach (var (button, panel) in new[] { ("SkillTrainersTB", "SkillTrainers"), ("UpgradesTB", "Upgrades"), ("SagesTB", "Sages"), ("HeroStats", "HeroStats"),
            ("Weapons", "Weapons"), ("Partners", "Partners"), ("Boosters", "Boosters") })
        {
            // Weapons needs the combat view; the panels after it stay in combat.
            if (button == "Weapons")
                SwipeToCombat();
            Assert.True(Driver.Click("BTN_" + button) && Shown(panel) && !Shown("Skilles"));
            Driver.Run(1);
            Assert.True(Driver.Click("BTN_" + button) && !Shown(panel) && Shown("Skilles"));
        }

        Driver.Click("BTN_Weapons");
        // Escape closes an open panel first.
        Driver.Key(KeyCode.Escape);
        Assert.True(!Shown("Weapons") && Shown("Skilles"));
        Driver.Click("BTN_ChangeGameState");
        // From the menu, Escape returns to the game instead of quitting; only a second Escape in
        // the game asks to quit.
        Driver.Key(KeyCode.Escape);
        Assert.True(RootGame.Instance.State == EState.Game && !EngineHost.QuitRequested);
        Driver.Key(KeyCode.Escape);
        Assert.True(EngineHost.QuitRequested);
        Assert.Empty(EngineHost.Errors);
    }

    // Until the tutorial reaches its combat steps, swipes do nothing; touches outside the middle band and short or
    // mostly vertical drags neither hit nor switch the view.
    [Fact]
    public void TheTutorialAndTheTouchBandsHoldInputBack()
    {
        Driver.StartGame();
        Driver.Run(1);
        // Before the tutorial is skipped, this swipe leaves the view on skill building.
        SwipeToCombat();
        Assert.Equal(RootGame.ECenterState.SkillBuilding, RootGame.Instance.CenterState);

        Driver.Click("BTN_SkipTutorial");
        // Too short: 40 px across.
        Driver.Swipe(new Vector2(600, 640), new Vector2(560, 640));
        // Mostly vertical: 100 px across, 500 px up.
        Driver.Swipe(new Vector2(600, 400), new Vector2(500, 900));
        // Long and level, but at y 1100, outside the middle band.
        Driver.Swipe(new Vector2(600, 1100), new Vector2(100, 1100));
        Assert.Equal(RootGame.ECenterState.SkillBuilding, RootGame.Instance.CenterState);

        SwipeToCombat();
        Assert.Equal(RootGame.ECenterState.Combat, RootGame.Instance.CenterState);
        string health = Driver.Text("TXT_Health");
        // Outside the band: no damage and TapTimes stays 0.
        Driver.Tap(new Vector2(360, 100));
        Driver.Tap(new Vector2(360, 1100));
        Assert.Equal(health, Driver.Text("TXT_Health"));
        Assert.Equal(0, RootBase.GP.Statistics.TapTimes);
        Assert.Empty(EngineHost.Errors);
    }
}
