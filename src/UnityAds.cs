/*
 * Wraps the Unity Advertisement API for the rewardedVideo placement and reports results to
 * AdsManager through RootGame.Instance. A finished ad uses a perk, extends the boost timer, starts
 * the timer and grants the 2x bonus. A skipped or failed ad shows the Prepare panel with an error,
 * and a placement that is not ready does the same at once.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds
{
    public UnityAds()
    {

    }

    public void ShowAd()
    {
        // Uses the default placement and does nothing when it is not ready.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    #region Rewarded
    /// <summary>
    /// Returns true once the ad is shown, before it ends; the outcome arrives later in
    /// HandleShowResult.
    /// </summary>
    public bool ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
            AnalyticsEvents.Send(AnalyticsEvents.AD_START);
            return true;
        }
        RootGame.Instance.AdsManager.State = AdsManager.EState.Prepare;
        RootGame.Instance.AdsManager.SetErrorText("We apologize but it looks like something is wrong with your internet connection or our video advertiser. Please try again later.");
        return false;
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Decrementing before setting State lets the State setter's label refresh show the
                // new count; for example, perks 1 → 0 selects NoPerksLeft.
                RootGame.Instance.AdsManager.PerksAvailable--;
                if (RootGame.Instance.AdsManager.PerksAvailable == 0)
                {
                    RootGame.Instance.AdsManager.State = AdsManager.EState.NoPerksLeft;
                }
                else
                {
                    RootGame.Instance.AdsManager.State = AdsManager.EState.Post;
                }
                // The time is added before TimerState is set to Process, which relies on this
                // order.
                RootGame.Instance.AdsTimer += Constants.AdsTimerValue;
                RootGame.Instance.AdsManager.TimerState = AdsManager.ETimerState.Process;
                ScheduleLocalNotification();
                if (!RootGame.Instance.AdsManager.WasBoost)
                {
                    RootGame.Instance.AdsManager.WasBoost = true;
                    AdsManager.ExpProfitMultiplier = 2f;
                    AdsManager.GoldProfitMultiplier = 2f;
                }
                RootGame.Instance.Notify(EMessage.AdsWatched);
                AnalyticsEvents.Send(AnalyticsEvents.AD_COMPLETE);
                break;

            // Only a skip is logged to analytics; a failure just shows the error.
            case ShowResult.Skipped:
                RootGame.Instance.AdsManager.State = AdsManager.EState.Prepare;
                RootGame.Instance.AdsManager.SetErrorText("The ad was skipped before reaching the end.");
                AnalyticsEvents.Send(AnalyticsEvents.AD_SKIP);
                break;

            case ShowResult.Failed:
                RootGame.Instance.AdsManager.State = AdsManager.EState.Prepare;
                RootGame.Instance.AdsManager.SetErrorText("We apologize but it looks like something is wrong with your internet connection or our video advertiser. Please try again later.");
                break;
        }
    }

    public void ScheduleLocalNotification()
    {
        if (RootGame.Instance.Settings.IsNotificationsEnabled)
        {
            // Clears every pending local notification before scheduling one, so only one reminder
            // is pending. Its delay is AdsTimer truncated to whole seconds, for example 14400.7 →
            // 14400. With notifications off, nothing is cancelled.
            SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
            SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(
                "Ultimate Prepper", "Your 2x bonus has expired! Press here to reactivate!", (int)RootGame.Instance.AdsTimer);
            Debug.LogFormat("Notification will be shown in {0} seconds", RootGame.Instance.AdsTimer);
        }
    }
    #endregion
}
