/*
 * Drives a rate-the-game prompt made of a per-frame countdown, a readiness check and a chain of
 * Yes/No/Later dialogs. Its enabled flag and countdown live in static fields and are stored in
 * PlayerPrefs. Start subscribes to game actions and loads the saved values; when the skill
 * building enters its Settings state and every condition holds, the enjoy dialog opens. Yes there
 * leads to the rating dialog and No to the improvement dialog; Yes or No in any dialog switches
 * the prompt off, while Later re-arms the countdown.
 */
using UnityEngine;

public class RateApp : BaseBehaviour
{
    /// <summary>
    /// Static, so all instances share them; LoadData in Start overwrites them with the saved
    /// values.
    /// </summary>
    public static bool IsRateUsPopupEnabled;
    public static float RateUsPopupTimeLeftToShow;

    private readonly string TEXT_LATER = "Later";
    private readonly string TEXT_YES = "Yes";
    private readonly string TEXT_NO = "No";

    readonly string TITLE_ENJOY = "Seems you're doing well!";
    readonly string MESSAGE_ENJOY = "Are you enjoying our game?";

    readonly string TITLE_RATE = "Seems you're doing well!";
    readonly string MESSAGE_RATE = "Would you mind rating our game 5 stars so we can continue to work on new content?";

    readonly string TITLE_IMPROVE = "Seems you're doing well!";
    readonly string MESSAGE_IMPROVE = "Sorry to hear that, could you tell us what we can do to improve?";

    bool IsReadyToShowRateUsPopup
    {
        get
        {
            // Requires the prompt to be on, the countdown at or below zero, and the city-level and
            // play-time minimums from Constants.
            return IsRateUsPopupEnabled && RateUsPopupTimeLeftToShow <= 0 && RootGame.Instance.City.Level >= Constants.RateUsPopupMinCityLevelRequirement && RootGame.Instance.PlayedTime >= Constants.RateUsPopupMinPlaytimeRequirement;
        }
    }

    public override void Start()
    {
        base.Start();
        RootGame.Instance.OnAction += HandleOnAction;
        LoadData();
    }

    public override void Update()
    {
        base.Update();

        if (IsRateUsPopupEnabled && RateUsPopupTimeLeftToShow > 0)
        {
            // Counts down by frame time only while the prompt is on; it can end slightly below
            // zero, which the readiness check accepts.
            RateUsPopupTimeLeftToShow -= Time.deltaTime;
        }
    }

    public override void OnApplicationPause(bool paused)
    {
        base.OnApplicationPause(paused);
        // Only the move into pause saves; resuming does not reload.
        if (paused) SaveData();
    }

    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();
        SaveData();
    }

    public override void HandleOnAction(object sender, GameActionArgs e)
    {
        base.HandleOnAction(sender, e);

        // The prompt is only offered at the moment the skill building switches to its Settings
        // state.
        if (e.Message == EMessage.SkillBuildingStateChanged && RootGame.Instance.skillBuilding.State == SkillBuilding.EState.Settings)
        {
            if (IsReadyToShowRateUsPopup) Execute();
        }
    }

    public void Execute()
    {
        OpenDialogEnjoy(OnCallbackEnjoyHandler);
    }        

    void SaveData()
    {
        PlayerPrefs.SetInt("IsRateUsPopupEnabled", IsRateUsPopupEnabled ? 1 : 0);
        PlayerPrefs.SetFloat("RateUsPopupTimeLeftToShow", RateUsPopupTimeLeftToShow);
    }

    void LoadData()
    {
        // The defaults are enabled with a zero countdown, so with nothing saved the prompt is
        // ready as soon as the level and play-time minimums are met.
        IsRateUsPopupEnabled = PlayerPrefs.GetInt("IsRateUsPopupEnabled", 1) == 1;
        RateUsPopupTimeLeftToShow = PlayerPrefs.GetFloat("RateUsPopupTimeLeftToShow", 0);
    }

    void OpenDialog(string title, string message, System.Action<DialogYesNoLater.ResultID> callback)
    {
        DialogYesNoLater.Show(title, message, TEXT_YES, TEXT_NO, TEXT_LATER, callback);
    }

    void OpenDialogEnjoy(System.Action<DialogYesNoLater.ResultID> callback)
    {
        OpenDialog(TITLE_ENJOY, MESSAGE_ENJOY, callback);
    }

    void OpenDialogRateUs(System.Action<DialogYesNoLater.ResultID> callback)
    {
        OpenDialog(TITLE_RATE, MESSAGE_RATE, callback);
    }

    void OpenDialogImprove(System.Action<DialogYesNoLater.ResultID> callback)
    {
        OpenDialog(TITLE_IMPROVE, MESSAGE_IMPROVE, callback);
    }

    void OnCallbackEnjoyHandler(DialogYesNoLater.ResultID result)
    {
        // Runs before the branch, so Yes here first disables the prompt, and a Later in the dialog
        // that follows turns it back on with a fresh countdown.
        RemindProcessing(result);

        if (result == DialogYesNoLater.ResultID.Yes)
        {
            OpenDialogRateUs(OnCallbackRateHandler);
        }
        else if (result == DialogYesNoLater.ResultID.No)
        {
            OpenDialogImprove(OnCallbackImproveHandler);
        }
    }

    void OnCallbackRateHandler(DialogYesNoLater.ResultID result)
    {
        RemindProcessing(result);

        if (result == DialogYesNoLater.ResultID.Yes)
        {
            RateUs();
        }
    }

    void OnCallbackImproveHandler(DialogYesNoLater.ResultID result)
    {
        RemindProcessing(result);

        if (result == DialogYesNoLater.ResultID.Yes)
        {
            GameObject.FindObjectOfType<ViewSystem>().OpenView<FeedbackScreenView>();
        }
    }

    /// <summary>
    /// Shared by all three dialogs; any result other than Yes, No or Later changes nothing.
    /// </summary>
    void RemindProcessing(DialogYesNoLater.ResultID result)
    {
        if (result == DialogYesNoLater.ResultID.Yes || result == DialogYesNoLater.ResultID.No)
        {
            DeclineRateUsPopup();
        }
        else if (result == DialogYesNoLater.ResultID.Later)
        {
            SetRateUsPopupTimer();
        }
    }

    void RateUs()
    {
        AN_PoupsProxy.OpenAppRatePage("market://details?id=com.velvonex.prepper");
    }

    void SetRateUsPopupTimer()
    {
        IsRateUsPopupEnabled = true;
        // Re-enables the prompt and restarts the countdown at
        // Constants.RateUsPopupShowEverySeconds.
        RateUsPopupTimeLeftToShow = Constants.RateUsPopupShowEverySeconds;
    }

    void DeclineRateUsPopup()
    {
        IsRateUsPopupEnabled = false;
    }
}
