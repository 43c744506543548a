/*
 * Builds the welcome-back screen shown after time away: the constructor finds its Text and Button
 * widgets by name under the RootGame object, and Check fills them and switches the game state.
 * Check gets the seconds away from a delegate supplied by the caller (RootBase passes its
 * CalculateOfflineTime). It credits the gold earned offline and writes the rank, elapsed-time,
 * gold and location texts. The static helpers turn a count of seconds into rich text with the
 * numbers wrapped in red colour tags, and they can be called without an instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Text;

public class OfflineEarning : ModelBase
{
    public Text uiRankTxt;
    public Text uiWasOfflineTimeTxt;

    public Text uiEarnedOfflineExpTxt;
    public Text uiEarnedOfflineGoldTxt;
    public Button uiEarnedOfflineClose;

    public Text uiWelcomeBackInfoTxt;

    /// <summary>
    /// Widgets are looked up by object name, so RootGame.Instance must already exist, and the named
    /// objects must be in its hierarchy, when this object is built.
    /// </summary>
    public OfflineEarning()
    {
        uiRankTxt = RootGame.Instance.gameObject.FindInTree<Text>("TXT_Rank");
        uiWasOfflineTimeTxt = RootGame.Instance.gameObject.FindInTree<Text>("TXT_WasOfflineTime");

        uiEarnedOfflineExpTxt = RootGame.Instance.gameObject.FindInTree<Text>("TXT_EarnedOfflineExp");
        uiEarnedOfflineGoldTxt = RootGame.Instance.gameObject.FindInTree<Text>("TXT_EarnedOfflineGold");
        uiEarnedOfflineClose = RootGame.Instance.gameObject.FindInTree<Button>("BTN_EarnedOfflineClose");

        uiWelcomeBackInfoTxt = RootGame.Instance.gameObject.FindInTree<Text>("TXT_WelcomeBackInfo");
    }

    /// <summary>
    /// Returns the time away in seconds; Check invokes it itself, so the value is read at the
    /// moment the screen is filled.
    /// </summary>
    public delegate float CalculateOfflineTime();

    public void Check(CalculateOfflineTime calcOfflineTime)
    {
        // Nothing happens until the tutorial allows this screen, or while the flash screen is up;
        // in that case the previous state is not recorded either.
        if (!Tutorial.IsReadyToShowOfflineEarningScreen || RootGame.Instance.State == EState.FlashScreen)
            return;

        // Recorded even when no exit time is stored and the state is then left unchanged.
        RootGame.Instance.LastGameState = RootGame.Instance.State;

        if (RootGame.Instance.ExitOrSuspendDateTime != 0)
        {
            uiRankTxt.text = RootGame.Instance.Hero.Rank.ToString().ToUpper() + " PREPPER!";

            float offlineTime = calcOfflineTime();
            float periodToFormat = offlineTime;
            string timeFormat = GetCorrectTimeFormat(offlineTime, ref periodToFormat);
            uiWasOfflineTimeTxt.text = GetFormattedOfflineTime(offlineTime);

            // Negative offline gold is shown as 0, and gold is credited only when it is strictly
            // positive, yet the gold label is written in both cases.
            double goldAmount = RootGame.Instance.Enemy.EarnedGoldOffline;

            if (goldAmount < 0)
            {
                goldAmount = 0;
            }

            if (goldAmount > 0)
            {
                RootGame.Instance.IncreaseGold(goldAmount, true);
            }

            uiEarnedOfflineGoldTxt.text =
                "<color=#B60101FF>" + RootGame.Instance.ChangeResourceAmountFormat(goldAmount) + " Gold Bars</color> &";

            uiWelcomeBackInfoTxt.text = string.Format(
                "You are a <color=#B60101FF>Stage {0} {1} Prepper</color> located in <color=#B60101FF>{2}</color>. " +
                "To advance to the next city <color=#B60101FF>{3}</color> you need to defeat all enemies, mini-bosses and the City Boss.",
                RootGame.Instance.Enemy.Stage, RootGame.Instance.Hero.Rank, 
                RootGame.Instance.City.CurrentCityName, RootGame.Instance.City.NextCityName);

            // Switched last, after every text has been filled.
            RootGame.Instance.State = EState.EarnedOffline;
        }
    }

    /// <summary>
    /// Shows at most the two largest units, starting from the largest non-zero one, and drops
    /// smaller units without rounding: 90061 s gives "1 day and 1 hour.", 3725 s gives "1 hour 2
    /// minutes." and 0 gives "0 seconds.", with each number inside colour tags.
    /// </summary>
    public static string GetFormattedOfflineTime(float seconds, bool addPeriodToTheEnd = true)
    {
        var timeSpan = System.TimeSpan.FromSeconds(seconds);

        StringBuilder sb = new StringBuilder();

        if (timeSpan.Days > 0)
        {
            // Only the day/hour pair is joined with " and "; the other pairs use a single space,
            // and a second unit that is zero is left out.
            sb.Append(GetFormattedPeriod(timeSpan.Days, "day"));

            if (timeSpan.Hours > 0)
                sb.Append(" and ").Append(GetFormattedPeriod(timeSpan.Hours, "hour"));
        }
        else if (timeSpan.Hours > 0)
        {
            sb.Append(GetFormattedPeriod(timeSpan.Hours, "hour"));

            if (timeSpan.Minutes > 0)
                sb.Append(" ").Append(GetFormattedPeriod(timeSpan.Minutes, "minute"));
        }
        else if (timeSpan.Minutes > 0)
        {
            sb.Append(GetFormattedPeriod(timeSpan.Minutes, "minute"));

            if (timeSpan.Seconds > 0)
                sb.Append(" ").Append(GetFormattedPeriod(timeSpan.Seconds, "second"));
        }
        else
        {
            sb.Append(GetFormattedPeriod(timeSpan.Seconds, "second"));
        }

        if (addPeriodToTheEnd)
            sb.Append(".");

        return sb.ToString();
    }

    /// <summary>
    /// Any value other than 1, including 0, takes the plural ending.
    /// </summary>
    static string GetFormattedPeriod(int value, string periodWord)
    {
        return string.Format("<color=#B60101FF>{0}</color> {1}", value, value == 1 ? periodWord : periodWord + "s");
    }

    /// <summary>
    /// Picks a unit label from the size of timeInSeconds and writes the value in that unit to
    /// periodToFormat; below 60 s, periodToFormat is left untouched. For example, 7200 s returns "
    /// hours." and sets periodToFormat to 2.
    /// </summary>
    public string GetCorrectTimeFormat(float timeInSeconds, ref float periodToFormat, bool isShortFormat = false)
    {
        string timeFormat = " seconds.";

        if (isShortFormat)
            timeFormat = " s";

        if (timeInSeconds < 60)
        {
            return timeFormat;
        }
        else if (timeInSeconds >= 60 && timeInSeconds < 60 * 60)
        {
            periodToFormat = timeInSeconds / 60;
            return isShortFormat ? " m" : " minutes.";
        }
        else if (timeInSeconds >= 60 * 60 && timeInSeconds < 60 * 60 * 24)
        {
            periodToFormat = (timeInSeconds / 60) / 60;
            return isShortFormat ? " h" : " hours.";
        }
        else if (timeInSeconds >= 60 * 60 * 24 && timeInSeconds < 60 * 60 * 24 * 30 * 2)
        {
            // Days cover 1 day up to 60 days (5,184,000 s); from there up to 60 years of 365 days
            // (1,892,160,000 s, still within int range) the value is given in years, so 63,072,000
            // s gives 2.
            periodToFormat = ((timeInSeconds / 60) / 60) / 24;
            return isShortFormat ? " d" : " days.";
        }
        else if (timeInSeconds >= 60 * 60 * 24 * 30 * 2 && timeInSeconds < 60 * 60 * 24 * 365 * 60)
        {
            periodToFormat = (((timeInSeconds / 60) / 60) / 24) / 365;
            return isShortFormat ? " y" : " years.";
        }

        // At or past the 60-year bound, the seconds label comes back and periodToFormat keeps its
        // incoming value.
        return timeFormat;
    }

}
