/*
 * Runs the settings screen. Awake finds five sub-panels and the music, sound and notification
 * buttons under RootGame's settings object, then applies the stored toggles. OnProcessUI
 * dispatches clicks by GameObject name: it flips toggles, switches panels through State, opens
 * external pages or hands off to other game services. Each toggle writes through to
 * RootBase.GP.Settings, applies its effect at once and sets its icon's opacity. State hides every
 * sub-panel before showing the chosen one, and enabling the component returns to the main panel.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Pattern;

public class Settings : BaseBehaviour
{
    //------------------------------------------------------------
    public enum EState
    {
        Main,
        Help,
        Statistics,
        Tutorial,
        Feedback
    }

    /// <summary>
    /// Tracks the panel last assigned through State. The panels themselves are only switched once
    /// OnEnable sets State.
    /// </summary>
    EState mState = EState.Main;

    GameObject mainGo;
    GameObject helpGo;
    GameObject statisticsGo;
    GameObject tutorialGo;
    GameObject feedbackGo;

    GameObject musicGo;
    Image musicIconImg;
    GameObject soundGo;
    Image soundIconImg;
    GameObject notificationsGo;
    Image notificationsIconImg;

	private RateApp rateApp;

    /// <summary>
    /// These are icon alpha values, so a disabled toggle shows its icon at 40% opacity.
    /// </summary>
    private float iconEnabledValue = 1;
    private float iconDisabledValue = 0.4f;

    public override void Awake ()
	{
		base.Awake();

        // The lookups search the shared settings object rather than this component's own
        // GameObject.
        GameObject settingsGo = RootGame.Instance.settingsGo;

        mainGo = settingsGo.FindInTree("UI_Main");
        helpGo = settingsGo.FindInTree("UI_Help");
        statisticsGo = settingsGo.FindInTree("UI_Statistics");
        tutorialGo = settingsGo.FindInTree("UI_Tutorial");
        feedbackGo = settingsGo.FindInTree("UI_Feedback");

        musicGo = settingsGo.FindInTree("BTN_Music");
        musicIconImg = musicGo.FindInTree<Image>("IMG_Icon");
        soundGo = settingsGo.FindInTree("BTN_Sound");
        soundIconImg = soundGo.FindInTree<Image>("IMG_Icon");
        notificationsGo = settingsGo.FindInTree("BTN_Notifications");
        notificationsIconImg = notificationsGo.FindInTree<Image>("IMG_Icon");

		rateApp = this.GetComponent<RateApp>();

        // Applies the saved settings at load by starting or stopping music, setting listener
        // volume and updating icons. These calls need the icon lookups above to have run first.
        CheckSoundEnabled();
        CheckMusicEnabled();
        CheckNotificationsEnabled();
	}

	public override void OnEnable ()
	{
		base.OnEnable();

        // Reopening settings always lands on the main panel, whichever sub-panel was open when it
        // closed.
        State = EState.Main;
    }

    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);

        // Buttons are matched by their scene object name, so renaming one in the scene disconnects
        // it without any error.
        if (go.name == "BTN_Sound")
        {
            IsSoundEnabled = !IsSoundEnabled;
        }
        else if (go.name == "BTN_Music")
        {
            IsMusicEnabled = !IsMusicEnabled;
        }
        else if (go.name == "BTN_Notifications")
        {
            IsNotificationsEnabled = !IsNotificationsEnabled;
            // Turning notifications off also cancels local notifications that are already
            // scheduled. Turning them on schedules nothing here.
            if (!IsNotificationsEnabled)
            {
                AndroidNotificationManager.Instance.CancelAllLocalNotifications();
            }
        }
        else if (go.name == "BTN_Statistics")
        {
            State = EState.Statistics;
        }
        else if (go.name == "BTN_Tutorial")
        {
            // The tutorial button opens an external page in the browser instead of switching
            // panels.
            Application.OpenURL("http://game-site.example/#support");
        }
        else if (go.name == "BTN_SendFeedback")
        {
            State = EState.Feedback;
        }
		else if (go.name == "BTN_RateGame") 
		{
			Debug.Log ("My Rate app execute pressed");
			rateApp.Execute();
		}
        else if (go.name == "BTN_PbShop")
        {
            RootGame.Instance.OpenDepotFromSettings();
        }
        else if (go.name == "BTN_Help")
        {
            State = EState.Help;
        }
        else if (go.name == "BTN_SettingsHelpBack" ||
                 go.name == "BTN_StatisticsExit" ||
                 go.name == "BTN_TutorialExit")
        {
            State = EState.Main;
        }
        else if(go.name == "BTN_FeedbackExit")
        {
            // Leaving the feedback panel returns to Help rather than Main.
            State = EState.Help;
        }
        else if(go.name == "BTN_GooglePlay")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        }
        else if (go.name == "BTN_SettingsBack")
        {
            // Leaving settings also restores the swipe detector state through RootGame.
            RootGame.Instance.GoToMenu();
            RootGame.Instance.LoadSwipeDetectorState();
        }
        else if (go.name == "BTN_ResetProgress")
        {
            RootGame.Instance.resetProgressView.Activate();          
        }
        else if (go.name == "BTN_CloudSave")
        {
            PlayService.Instance.ShowSavedGamesUI();

            AudioHandler.Instance.PlaySound(ESoundType.HardClick);
        }
        else if (go.name == "BTN_Support")
        {
            Application.OpenURL("http://game-site.example/#contact");
        }

        // Every click, whether its name matched or not, plays the click sound after it has been
        // handled.
        AudioHandler.Instance.PlaySound(ESoundType.HardClick);
    }
    //------------------------------------------------------------
    private bool IsMusicEnabled
    {
        get { return RootBase.GP.Settings.IsMusicEnabled; }

        set
        {
            RootBase.GP.Settings.IsMusicEnabled = value;
            // The Check method reads the property back, so the new value must be stored before it
            // runs.
            CheckMusicEnabled();
            // Music is the only toggle that is also mirrored to PlayerPrefs, as 1 for on and 0 for
            // off.
            PlayerPrefs.SetInt("IsMusicEnabled", value ? 1 : 0);
        }
    }

    public bool IsSoundEnabled
    {
        get { return RootBase.GP.Settings.IsSoundEnabled; }

        set
        {
            RootBase.GP.Settings.IsSoundEnabled = value;
            // Sound is saved only in the GP settings and is not written to PlayerPrefs.
            CheckSoundEnabled();
        }
    }

    public bool IsNotificationsEnabled
    {
        get { return RootBase.GP.Settings.IsNotificationsEnabled; }

        set
        {
            RootBase.GP.Settings.IsNotificationsEnabled = value;
            CheckNotificationsEnabled();
        }
    }

    /// <summary>
    /// Only the alpha changes, and RGB is forced to white, which overwrites any tint set on the
    /// icon.
    /// </summary>
    void ChangeIconState(Image iconImage, bool isEnabled)
    {
        Color color;
        if (isEnabled)
        {
            color = new Color(1, 1, 1, iconEnabledValue);
        }
        else
        {
            color = new Color(1, 1, 1, iconDisabledValue);
        }

        iconImage.color = color;
    }

    void CheckMusicEnabled()
    {
        if (IsMusicEnabled)
        {
            MusicSingleton.Instance.Play();
        }
        else
        {
            MusicSingleton.Instance.StopMusic();
        }

        ChangeIconState(musicIconImg, IsMusicEnabled);
    }

    void CheckSoundEnabled()
    {
        if (IsSoundEnabled)
        {
            // The global listener volume mutes all audio output, so turning sound off also
            // silences music.
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }

        ChangeIconState(soundIconImg, IsSoundEnabled);
    }

    void CheckNotificationsEnabled()
    {
        ChangeIconState(notificationsIconImg, IsNotificationsEnabled);
    }

    //------------------------------------------------------------
    public EState State
    {
        get 
        {
            return mState;
        }

        set 
        {
            // Hiding all five panels first leaves exactly one active for any defined EState value,
            // whatever was shown before.
            DeactivateGameObjects(mainGo, 
                                  helpGo, 
                                  statisticsGo,
                                  tutorialGo,
                                  feedbackGo);

            if (value == EState.Main)
            {
                mainGo.SetActive(true);
            }
            else if (value == EState.Help)
            {
                helpGo.SetActive(true);
            }
            else if (value == EState.Statistics)
            {
                statisticsGo.SetActive(true);
            }
            else if (value == EState.Tutorial)
            {
                tutorialGo.SetActive(true);
            }
            else if (value == EState.Feedback)
            {
                feedbackGo.SetActive(true);
            }

            // The stored state is updated after the panels switch, and the getter returns it
            // without checking which panel is actually active.
            mState = value;
        }
    }

    //------------------------------------------------------------
}
