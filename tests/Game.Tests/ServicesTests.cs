/*
 * Tests cover the intro and tutorial, settings and their saving, cloud saves, promo codes, the
 * rate dialog, feedback, audio and the screen-ratio corrections. They share the Player helpers to
 * start and press. They check effects through what the platform managers record, such as scheduled
 * notifications, opened URLs, rate dialogs, snapshots and popup messages. The promo test runs a
 * local rewards server, and its SubmitCode helper waits on real time because the reply is not tied
 * to frames.
 */
using System;
using System.Linq;
using System.Threading;
using Host;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using static Player;

public class ServicesTests
{
    /// <summary>
    /// Returns the InputField component of the object at that path, so a test can type into it or
    /// read it back.
    /// </summary>
    static InputField Field(string path) => Driver.Find(path).GetComponent<InputField>();

    // A game with the tutorial skipped, and the settings opened from the menu.
    static void OpenSettings(bool newGame = true)
    {
        StartSkippingTutorial(newGame);
        Assert.True(Driver.Click("BTN_ChangeGameState") && Driver.Click("BTN_Settings"));
    }

    // The player presses a button of the native rate dialog; its answer is handled before the next frame.
    static void Answer(int button)
    {
        // The branch each index takes shows in the rate-dialog test: 1 postpones, 0 twice opens
        // the store, and 2 then 0 opens feedback.
        AN_PoupsProxy.PressRateDialogButton(button);
        Driver.Run(Driver.Frame);
    }

    // A code submitted in the Rewards panel; frames until the reply is shown (a request takes real time, frames none).
    static void SubmitCode(string code, string reply)
    {
        Field("INPT_PromoCode").text = code;
        Assert.True(Driver.Click("BTN_PromoSubmit"));
        // Submitting clears the code field at once, before any reply arrives.
        Assert.Equal("", Field("INPT_PromoCode").text);
        // The loop polls for up to ten seconds of wall time, sleeping 5 ms between frames; if the
        // reply never shows, the assertions that follow fail.
        for (var end = DateTime.Now.AddSeconds(10); !Shown(reply) && DateTime.Now < end; Thread.Sleep(5))
            Driver.Run(Driver.Frame);
    }

    [Fact]
    public void ANewGameShowsTheIntroStoryAndSkippingTheTutorialUnlocksEverything()
    {
        // The event list is shared between tests, so it is cleared first for Single to see only
        // this test's events.
        Analytics.Events.Clear();
        Driver.StartGame();
        Assert.True(Shown("TXT_Story1") && Driver.Click("IntroScreen/BTN_Continue"));
        Assert.True(Shown("TXT_Story2") && !Shown("TXT_Story1") && Driver.Click("IntroScreen/BTN_Back"));
        // The first story page has no Back button, and the last has no Continue button but offers
        // Start.
        Assert.True(Shown("TXT_Story1") && !Shown("IntroScreen/BTN_Back"));
        Assert.True(Driver.Click("IntroScreen/BTN_Continue") && Driver.Click("IntroScreen/BTN_Continue"));
        Assert.True(Shown("TXT_Story3") && !Shown("IntroScreen/BTN_Continue") && Driver.Click("BTN_StartGame"));
        Assert.False(Shown("IntroScreen"));
        Assert.Equal("intro_complete", Analytics.Events.Single().Name);
        Driver.Run(1);
        // During the tutorial the trainers tab is locked until Skip is pressed.
        Assert.True(Driver.Click("BTN_ShelterBuilding") && !Driver.Click("BTN_SkillTrainersTB") && Driver.Click("BTN_SkipTutorial"));
        Assert.True(RootBase.GP.Common.IsTutorialEnded && !Shown("BTN_SkipTutorial") && Driver.Click("BTN_SkillTrainersTB"));
        // The skip event records the step that was reached; after the first skill opens, that step
        // is EarnExpToBuyFirstSkill.
        Assert.Equal("EarnExpToBuyFirstSkill", Analytics.Events.Single(e => e.Name == "tutorial_skip").Data["tutorial_state"].ToString());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheTutorialUnlocksTheGameStepByStepUntilItsEnd()
    {
        Analytics.Events.Clear();
        Driver.StartGame();
        Driver.Run(1);
        var root = RootGame.Instance;
        // At the tutorial's start the trainers tab, the buy button and the menu all refuse a
        // click.
        Assert.False(Driver.Click("BTN_SkillTrainersTB") || Driver.Click("BTN_ShelterBuildingBuy") || Driver.Click("BTN_ChangeGameState"));
        Assert.True(Driver.Click("BTN_ShelterBuilding"));
        // Each grant is exactly the next step's price, so every purchase just becomes affordable.
        root.IncreaseExp(root.sList[0].BuyCost);
        Assert.True(Driver.Click("BTN_ShelterBuildingBuy"));
        root.IncreaseExp(root.sList[1].BuyCost);
        // The second building is refused even though it is affordable, because the tutorial moves
        // on to the second skill.
        Assert.False(Driver.Click("BTN_ShelterBuildingBuy"));
        Assert.True(Driver.Click("UI_ForagingClosedCanBuy"));
        root.IncreaseExp(root.sTrainList[0].ExpNeedToHire);
        Assert.True(Driver.Click("BTN_SkillTrainersTB") && Driver.Click("BTN_BearGrillsHire") && Driver.Click("BTN_TextTitle_SkillTrainersExit"));
        Assert.False(Driver.Click("BTN_ShelterBuilding"));
        SwipeToCombat();
        Assert.True(Driver.Click("Tutorial/BTN_Ok"));
        root.IncreaseGold(root.Hero.levelUpCosts[0]);
        Assert.True(Driver.Click("BTN_Weapons") && Driver.Click("BTN_LevelUp") && Driver.Click("BTN_TextTitle_WeaponsExit"));
        // Nine kills in the stage and a high hero level let the taps below kill quickly, so each
        // Kill reaches the next tutorial step.
        RootBase.GP.Combat.MobsKilledInStage = 9;
        RootBase.GP.Combat.HeroLevel = 300;
        Kill();
        Assert.False(Driver.Click("BTN_Weapons"));
        Assert.True(Driver.Click("Tutorial/BTN_Ok"));
        Kill();
        Assert.True(Driver.Click("Tutorial/BTN_Ok"));
        root.IncreaseGold(root.partnersList[0].Price);
        Assert.True(Driver.Click("BTN_Partners") && Driver.Click("BTN_VadraHire") && Driver.Click("BTN_TextTitle_PartnersExit"));
        // Hiring the partner does not end the tutorial; only the last Ok does.
        Assert.False(RootBase.GP.Common.IsTutorialEnded);
        Assert.True(Driver.Click("Tutorial/BTN_Ok"));
        Assert.True(RootBase.GP.Common.IsTutorialEnded && !Shown("BTN_SkipTutorial"));
        Assert.True(new[] { "BTN_ChangeGameState", "BTN_Boosters", "BTN_SagesTB", "BTN_BuyInBulk" }.All(b => Driver.Find(b).GetComponent<Button>().interactable));
        // The steps' analytics events, with their fields.
        var names = Analytics.Events.Select(e => e.Name).ToList();
        // A played-through tutorial logs start and complete, with no skip event.
        Assert.Equal(new[] { "tutorial_start", "tutorial_complete" }, names.Where(n => n.StartsWith("tutorial")));
        Assert.Contains("partner_hire", names);
        var hire = Analytics.Events.Single(e => e.Name == "skill_trainer_hire").Data;
        Assert.Equal("BearGrills/ShelterBuilding", hire["skill_trainer_name"] + "/" + hire["skill_name"]);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SettingsSwitchMusicSoundAndNotificationsOpenTheLinksAndAreSaved()
    {
        OpenSettings();
        Assert.True(MusicSingleton.Instance.myAudio.isPlaying && Driver.Click("BTN_Music"));
        Assert.False(MusicSingleton.Instance.myAudio.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("IsMusicEnabled", 1));
        // A switched-off setting dims its icon to 0.4 alpha.
        Assert.Equal(0.4f, Driver.Find("BTN_Music/IMG_Icon").GetComponent<Image>().color.a);
        Assert.True(Driver.Click("BTN_Sound"));
        Assert.Equal(0f, AudioListener.volume);
        AndroidNotificationManager.Instance.ScheduleLocalNotification("Ads", "Ready", 60);
        Assert.True(Driver.Click("BTN_Notifications"));
        // Turning notifications off removes the one already scheduled.
        Assert.Empty(AndroidNotificationManager.Instance.Scheduled);
        Assert.True(Driver.Click("BTN_Tutorial") && Driver.Click("BTN_GooglePlay") && Driver.Click("BTN_Support"));
        // The URLs are checked in click order: Tutorial, then the store page, then Support.
        Assert.Collection(Application.OpenedUrls, u => Assert.EndsWith("#support", u), u => Assert.Contains("play.google.com", u), u => Assert.EndsWith("#contact", u));
        Assert.True(Driver.Click("BTN_Help") && Shown("UI_Help") && !Shown("UI_Main"));
        Assert.True(Driver.Click("BTN_SettingsHelpBack") && Driver.Click("BTN_Statistics") && Shown("UI_Statistics") && !Shown("UI_Main"));
        Assert.True(Driver.Click("BTN_StatisticsExit") && Driver.Click("BTN_SettingsBack") && Shown("Menu") && !Shown("Settings"));
        Assert.Empty(EngineHost.Errors);

        // The pause saves the three switched-off settings, and the reload must read them back and
        // apply them to the music and the listener.
        EngineHost.Pause(true);
        OpenSettings(newGame: false);
        Assert.False(RootBase.GP.Settings.IsMusicEnabled || RootBase.GP.Settings.IsSoundEnabled || RootBase.GP.Settings.IsNotificationsEnabled);
        Assert.False(MusicSingleton.Instance.myAudio.isPlaying);
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void GooglePlaySavedGamesKeepASaveAndLoadItBack()
    {
        OpenSettings();
        RootGame.Instance.PlatinumBars = 70;
        Assert.True(Driver.Click("BTN_CloudSave") && GooglePlaySavedGamesManager.IsSavedGamesUIShown);
        // A new save is written under the snapshot name TestingSameName, and its data must equal
        // the local save string.
        GooglePlaySavedGamesManager.ChooseNewSave();
        Driver.Run(Driver.Frame);
        Assert.Equal(PlayerPrefs.GetString("UPrepperData"), GooglePlaySavedGamesManager.Snapshots["TestingSameName"].stringData);
        RootGame.Instance.PlatinumBars = 5;
        Assert.True(Driver.Click("BTN_CloudSave"));
        GooglePlaySavedGamesManager.ChooseSnapshot("TestingSameName");
        Driver.Run(1);
        // Loading the snapshot brings back the 70 bars that were saved, not the 5 set after the
        // save.
        Assert.Equal("70", Driver.Text("TXT_PB"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheICloudViewSavesUnderSaveAndLoadsItBack()
    {
        OpenSettings();
        RootGame.Instance.PlatinumBars = 70;
        Assert.True(Driver.Click("BTN_CloudSave") && Driver.Click("BTN_CloudSaveData"));
        // The iCloud view stores the save string under the key Save.
        Assert.Equal(PlayerPrefs.GetString("UPrepperData"), iCloudManager.Store["Save"]);
        RootGame.Instance.PlatinumBars = 5;
        Assert.True(Driver.Click("BTN_CloudLoadData"));
        Driver.Run(1);
        Assert.Equal("70", Driver.Text("TXT_PB"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ACloudLoadThatFindsNothingKeepsTheProgress()
    {
        OpenSettings();
        // With no Save entry and no such snapshot, the load finds nothing, the bars stay at 5 and
        // an empty-save popup is shown.
        iCloudManager.Store.Remove("Save");
        RootGame.Instance.PlatinumBars = 5;
        Assert.True(Driver.Click("BTN_CloudSave") && Driver.Click("BTN_CloudLoadData"));
        GooglePlaySavedGamesManager.ChooseSnapshot("NoSuchSave");
        Driver.Run(1);
        Assert.Equal("5", Driver.Text("TXT_PB"));
        Assert.Contains("Save:  is empty", IOSNativePopUpManager.Messages);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void APromoCodeIsCheckedByTheRewardsServerAndItsRewardAdded()
    {
        var server = new RewardsServer.Server();
        // WEB_HOSTS maps the rewards host name to the local server's base address.
        Environment.SetEnvironmentVariable("WEB_HOSTS", "rewards-server.example=" + server.BaseAddress);
        OpenSettings();
        Assert.True(Driver.Click("BTN_SettingsBack") && Driver.Click("BTN_Rewards"));
        SubmitCode("WELCOME", "RewardView");
        var currency = RootBase.GP.Currency;
        // A valid code raises all three currencies, and the reward view shows the same formatted
        // values as the bars label.
        Assert.True(currency.PlatinumBars > 0 && currency.Gold > 0 && currency.Exp > 0);
        Assert.Equal(Driver.Text("TXT_PB"), Driver.Text("TXT_CountPlatinumBars"));
        Assert.Equal(RootGame.Instance.ChangeResourceAmountFormat(currency.Exp, "0"), Driver.Text("TXT_CountExp"));
        Assert.Equal(RootGame.Instance.ChangeResourceAmountFormat(currency.Gold, "0"), Driver.Text("TXT_CountGoldBars"));
        Assert.True(Driver.Click("BTN_RewardClose"));
        string platinum = Driver.Text("TXT_PB");
        SubmitCode("NOSUCHCODE", "MessageView");
        Assert.Contains("Invalid code", Driver.Text("MessageView/TXT_Title"));
        // An invalid code shows the message view and adds no bars.
        Assert.Equal(platinum, Driver.Text("TXT_PB"));
        Assert.Empty(EngineHost.Errors);

        // A server that cannot be reached gives the same message.
        server.Dispose();
        Assert.True(Driver.Click("BTN_MessageClose"));
        SubmitCode("WELCOME", "MessageView");
        Assert.Equal(platinum, Driver.Text("TXT_PB"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheRateDialogComesWhenDueAndEachAnswerTakesItsBranch()
    {
        int dialogs = AN_PoupsProxy.RateDialogs.Count;
        OpenSettings();
        // A fresh game alone does not bring up the rate dialog.
        Assert.Equal(dialogs, AN_PoupsProxy.RateDialogs.Count);
        RootBase.GP.Combat.CityLevel = 2;
        // City level 2 and 1800 seconds played make the dialog due, and reopening the settings
        // shows it.
        RootBase.GP.Statistics.PlayedTime = 1800;
        Assert.True(Driver.Click("BTN_SettingsBack") && Driver.Click("BTN_Settings"));
        Assert.Equal(dialogs + 1, AN_PoupsProxy.RateDialogs.Count);
        Answer(1);
        // Answer 1 postpones the next dialog by at least three days, more than 3 × 24 × 3600 - 1 =
        // 259199 seconds.
        Assert.True(RateApp.IsRateUsPopupEnabled && RateApp.RateUsPopupTimeLeftToShow > 3 * 24 * 3600 - 1);
        Assert.True(Driver.Click("BTN_SettingsBack") && Driver.Click("BTN_Settings"));
        // While postponed, reopening the settings shows no new dialog.
        Assert.Equal(dialogs + 1, AN_PoupsProxy.RateDialogs.Count);

        Assert.True(Driver.Click("BTN_RateGame"));
        Answer(0);
        Answer(0);
        // Answering 0 twice leads to the store link, which is the only URL opened.
        Assert.StartsWith("market://details?id=", Application.OpenedUrls.Single());
        Assert.True(Driver.Click("BTN_RateGame"));
        Answer(2);
        Answer(0);
        Assert.True(Shown("FeedbackScreen"));
        // Five dialogs in all: one shown automatically, plus two for each of the two Rate Game
        // presses.
        Assert.Equal(dialogs + 5, AN_PoupsProxy.RateDialogs.Count);
        EngineHost.Pause(true);
        // The pause saves the rate popup as disabled after the player was sent on.
        Assert.Equal(0, PlayerPrefs.GetInt("IsRateUsPopupEnabled", 1));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void FeedbackIsSentOnlyWhenEveryFieldIsFilled()
    {
        OpenSettings();
        Assert.True(Driver.Click("BTN_Help") && Driver.Click("BTN_SendFeedback") && Shown("FeedbackScreen"));
        Field("INPT_FeedbackEmail").text = "player@mail.example";
        // A subject of spaces only counts as empty, so sending is refused.
        Field("INPT_FeedbackSubject").text = "  ";
        Field("INPT_FeedbackMessage").text = "More cities";
        Assert.False(Driver.Click("FeedbackScreen/BTN_SendFeedback"));
        // 'More cities' is 11 characters, so the counter shows the field's limit minus 11.
        Assert.Equal("MESSAGE (" + (Field("INPT_FeedbackMessage").characterLimit - 11) + " chars left)", Driver.Text("TXT_FeedbackMessage"));
        Field("INPT_FeedbackSubject").text = "Idea";
        Assert.True(Driver.Click("FeedbackScreen/BTN_SendFeedback"));
        // The mail link escapes the space in the body as %20.
        Assert.Equal("mailto:player@mail.example?subject=Idea&body=More%20cities", Application.OpenedUrls.Single());
        Assert.Equal("", Field("INPT_FeedbackSubject").text + Field("INPT_FeedbackMessage").text);
        // After sending, subject and message are cleared but the email is kept, so a second send
        // is refused.
        Assert.Equal("player@mail.example", Field("INPT_FeedbackEmail").text);
        Assert.False(Driver.Click("FeedbackScreen/BTN_SendFeedback"));
        Assert.True(Driver.Click("BTN_FeedbackExit") && !Shown("FeedbackScreen") && Shown("UI_Help"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheCityMusicAndSoundEffectsPlay()
    {
        OpenSettings();
        var music = MusicSingleton.Instance.myAudio;
        var tracks = Resources.LoadAll<AudioClip>("Music");
        Assert.True(music.isPlaying);
        // The music track is chosen by the city index modulo the number of tracks; for example,
        // city 4 with 3 tracks plays track 1.
        Assert.Same(tracks[RootGame.Instance.City.CurrentCityIndex % tracks.Length], music.clip);
        Assert.Contains(AudioHandler.Instance.GeneralClick, AudioHandler.Instance.GetComponent<AudioSource>().OneShots);
        Assert.True(Driver.Click("BTN_SettingsBack") && Driver.Click("BTN_ChangeGameState"));
        SwipeToCombat();
        Kill();
        // After a kill, the hero's audio source holds the clip for the selected weapon.
        Assert.Same(AudioHandler.Instance.GetWeaponClip(RootGame.Instance.Hero.SelectedWeaponType), Driver.Find("Hero").GetComponent<AudioSource>().clip);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheScreenRatioCorrectionsMoveHeroEnemyPartnersAndTheTrophyNoticeOnceAtStart()
    {
        // A 1536 × 2048 screen is used so the corrections give a positive lift and a scale below
        // 1.
        Driver.StartGame(width: 1536, height: 2048);
        Driver.Run(2);
        var info = RootGame.Instance.ScreenInfo;
        Assert.True(info.ScreenYOffsetCorrection > 0 && info.ScreenRatioScaleMultiplier < 1);
        // The lift is the component's Y offset times the screen's offset correction, and the hero
        // and the enemy both sit at it.
        float lift = Driver.Find("Hero").GetComponent<HeroRootScreenCorrection>().OffsetYPosition * info.ScreenYOffsetCorrection;
        Assert.Equal(lift, Driver.Find("Hero").transform.localPosition.y, 4);
        Assert.Equal(lift, Driver.Find("Enemy").transform.localPosition.y, 4);
        // The partners are moved along X by their offset times the same Y correction.
        Assert.Equal(Driver.Find("PartnerHeroes").GetComponent<PartnerHeroesCorrection>().OffsetXPosition * info.ScreenYOffsetCorrection,
            Driver.Find("PartnerHeroes").transform.localPosition.x, 4);
        Assert.Equal(info.ScreenRatioScaleMultiplier, Driver.Find("Hero").transform.localScale.x, 5);
        Assert.Equal(info.ScreenRatioScaleMultiplier, Driver.Find("Enemy").transform.localScale.x, 5);
        // The trophy notice sits at 110 times the correction; a correction of 0.5 would put it at
        // 55.
        Assert.Equal(110 * info.ScreenYOffsetCorrection, Driver.Find("ThophyNotification").transform.localPosition.y, 4);
        // A repeated offset message leaves the notice where the first one put it.
        info.NotifyChanges();
        // A repeated offset message does not add the lift a second time.
        Assert.Equal(110 * info.ScreenYOffsetCorrection, Driver.Find("ThophyNotification").transform.localPosition.y, 4);
        Assert.Empty(EngineHost.Errors);
    }
}
