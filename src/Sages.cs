/*
 * Drives the Sages panel and the two ways of claiming sages. Awake finds four texts by name, Start
 * fills them and subscribes to game actions, and a repeating one-second call keeps the claimable
 * count current. ClaimSageInvestors adds the claimable sages to the total and wipes progress
 * through Reset, while ClaimSagesWithoutReset adds them but clears only TotalExp. Both claims
 * stamp the claim time, which LastClaimSagesTime turns back into elapsed seconds.
 * ExpProfitMultiplier derives the experience bonus from the sage count and effectiveness.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using SA.Common.Pattern;

public class Sages : BaseBehaviour
{
	public Text uiDescription;
    public Text uiCount;
    public Text uiGetWithRestart;
    public Text uiEffectiveness;

	public override void Awake()
	{
		base.Awake ();
        // These lookups overwrite anything assigned in the inspector, and Start depends on all
        // four being found.
        uiDescription = this.gameObject.FindInTree<Text>("TXT_SagesDescription");
        uiCount = this.gameObject.FindInTree<Text>("TXT_TotalSagesCount");
        uiGetWithRestart = this.gameObject.FindInTree<Text>("TXT_ClaimedWithRestartCount");
		uiEffectiveness = this.gameObject.FindInTree<Text> ("TXT_BonusPerSageCount");
	}

	public override void Start ()
	{
		base.Start ();

		RootGame.Instance.OnAction += HandleOnAction;

        uiGetWithRestart.text = ChangeResourceAmountFormat(RootGame.Instance.SagesOnResetCount, "0");
        uiCount.text = ChangeResourceAmountFormat (RootGame.Instance.SagesCount, "0");
		// Effectiveness is a fraction that is displayed multiplied by 100, so 0.25 appears as 25%.
		uiEffectiveness.text = RootGame.Instance.SagesEffectiveness * 100 + "%";

		UpdateDescription();
        // InvokeRepeating finds the method by its name string, starting after one second and
        // repeating every second. Renaming UpdateSagesOnResetCountUI would stop the refresh
        // without any compile error.
        InvokeRepeating("UpdateSagesOnResetCountUI", 1, 1);
	}

	/// <summary>
	/// Handles the on action.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">Game action</param>
	void HandleOnAction (object sender, GameActionArgs e)
	{
		// Only the total count and effectiveness react to events. The claimable count relies on
		// the one-second timer.
		if (e.Message == EMessage.CurrencySagesCountChanged) {
			uiCount.text = ChangeResourceAmountFormat (RootGame.Instance.SagesCount, "0");
		} else if (e.Message == EMessage.SagesEffectivenessChanged) {
			uiEffectiveness.text = RootGame.Instance.SagesEffectiveness * 100 + "%";
			// The description embeds the percentage, so it must be rebuilt whenever effectiveness
			// changes.
			UpdateDescription ();
		}
	}

	void UpdateDescription ()
	{
		uiDescription.text = string.Format ("Each Sage increases your experience points by {0}%. However this awesome benefit requires a complete reset of your current game.", 
			RootGame.Instance.SagesEffectiveness * 100);
	}

    void UpdateSagesOnResetCountUI()
    {
        uiGetWithRestart.text = ChangeResourceAmountFormat(RootGame.Instance.SagesOnResetCount, "0");
    }

    /// <summary>
    /// Returns the game systems, the five per-item lists and the currencies to their starting
    /// state. SagesCount itself is never touched here, which is what lets claimed sages survive a
    /// full reset.
    /// </summary>
    public void Reset()
    {
        RootGame.Instance.buyInBulk.Reset();
        RootGame.SkillsManager.StopAllCoroutines();
        Booster.ResetMultipliers();
        WeaponsManager.Reset();
        RootGame.Instance.Hero.Reset();
        RootGame.Instance.City.Reset();
        RootGame.Instance.Enemy.Reset();
        RootGame.Instance.Upgrades.Reset();
        RootBase.GP.Reset();
        MusicSingleton.Instance.Play();

        for (int i = 0; i < RootGame.Instance.sList.Count; i++)
        {
            RootGame.Instance.sList[i].Reset();
        }

        for (int i = 0; i < RootGame.Instance.trophiesACList.Count; i++)
        {
            RootGame.Instance.trophiesACList[i].Reset();
        }

        for (int i = 0; i < RootGame.Instance.sTrainList.Count; i++)
        {
            RootGame.Instance.sTrainList[i].Reset();
        }

        for (int i = 0; i < RootGame.Instance.partnersList.Count; i++)
        {
            RootGame.Instance.partnersList[i].Reset();
        }

        for (int i = 0; i < RootGame.Instance.boostersList.Count; i++)
        {
            RootGame.Instance.boostersList[i].Reset();
        }

        // Experience, total experience and gold restart from zero, and effectiveness returns to
        // its initial constant.
        RootGame.Instance.Exp = 0;
        RootGame.Instance.TotalExp = 0;
		RootGame.Instance.Gold = 0;
		RootGame.Instance.SagesEffectiveness = Constants.SagesInitialEffectiveness;
    }

    /// <summary>
    /// Holds only a by-product of the LastClaimSagesTime getter and is overwritten on every read.
    /// </summary>
    private DateTime LastSagesClaimDateTime;
    public void ClaimSageInvestors()
    {          
        AnalyticsEvents.Send("sages_reset", 
            new string[] { "sages_on_reset_count", "stage_level" },
            new object[] { RootGame.Instance.SagesOnResetCount, RootGame.Instance.Enemy.Stage });

        // Sages are added before Reset runs, and because Reset leaves SagesCount alone, the bonus
        // carries into the new run.
        RootGame.Instance.SagesCount += RootGame.Instance.SagesOnResetCount;
        Reset();
        Statistics.RestartGameTimes++;
        // The increment reads the elapsed seconds and then assigns a value, but the setter ignores
        // that value and stores the current time. Running it after Reset keeps the GP reset above
        // from undoing the stamp.
        LastClaimSagesTime++;
        // Listeners are notified only after all state has been reset and the claim time recorded.
        RootGame.Instance.Notify(EMessage.AfterSagesReset, null, null);
    }

    public void ClaimSagesWithoutReset()
    {
        AnalyticsEvents.Send("sages_platinum_reset",
            new string[] { "sages_on_reset_count", "stage_level" },
            new object[] { RootGame.Instance.SagesOnResetCount, RootGame.Instance.Enemy.Stage });
              
        RootGame.Instance.SagesCount += RootGame.Instance.SagesOnResetCount;
        Statistics.RestartGameTimes++;
        LastClaimSagesTime++;
        // Unlike the full claim, only TotalExp is cleared, so gold, experience and other progress
        // stay.
        RootGame.Instance.TotalExp = 0;
        RootGame.Instance.Notify(EMessage.AfterSagesPlatinumReset, null, null);
    }

    public float LastClaimSagesTime
    {
        get
        {
            // A stored value of 0 means no claim yet and yields 0. Otherwise the stored binary
            // DateTime is compared with the current time, so a claim made two minutes ago returns
            // 120.
            if (RootBase.GP.Statistics.LastClaimSagesTime != 0)
            {
                LastSagesClaimDateTime = DateTime.FromBinary(RootBase.GP.Statistics.LastClaimSagesTime);
                return (float)(DateTime.Now - LastSagesClaimDateTime).TotalSeconds;
            }
            return 0;
        }

        // Any assignment records the current local time as a binary DateTime, whatever value was
        // assigned.
        set { RootBase.GP.Statistics.LastClaimSagesTime = DateTime.Now.ToBinary(); }
    }

    public static double ExpProfitMultiplier
    {
        get
        {
            // For example, 20 sages at 0.1 effectiveness give 1 + 20 × 0.1 = 3, which triples
            // experience.
            return 1 + RootGame.Instance.SagesCount * RootGame.Instance.SagesEffectiveness;
        }
    }
}
