/*
 * Links each skill to its view and recalculates buy-in-bulk counts and costs every second while
 * bulk mode is Max. It also applies progress made while the game was offline. The offline step
 * runs from Start, and again on each later resume with positive offline time. Only the first run
 * starts the learning coroutines; isPausedForTheFirstTime marks that this has happened. Static
 * properties give the smallest skill count, the sum of all counts, and a lifetime upgrades counter
 * kept in the statistics.
 */
#region Using Statements

using UnityEngine.SceneManagement;

using System.Collections.Generic;

#endregion

/// <summary>
/// Skills management.
/// </summary>
public class SkillsManager : GameElementsManager
{
    #region Fields

    private List<Skill> sList;
    /// <summary>
    /// Stays true until the first offline application finishes. It lets only that first run start
    /// coroutines and keeps the resume path from running before Start.
    /// </summary>
    private bool isPausedForTheFirstTime = true;

    #endregion // Fields

    #region BaseBehaviour

    public override void Awake()
    {
        base.Awake();

        sList = RootGame.Instance.sList;
    }

    public override void Start()
    {
        base.Start();

        for (int i = 0; i < RootGame.Instance.SKILLS_COUNT; i++)
        {
            Skill skill = sList[i];
            // Each view is found by the name "EL_" + the skill type and given its skill.
            SkillView skillView = RootGame.Instance.skillesGo.FindInTree<SkillView>("EL_" + skill.Type);
            skillView.skill = skill;
        }

        // InvokeRepeating calls the method by its name, first after 1 s and then every 1 s, so
        // renaming the method stops these calls.
        InvokeRepeating("CalculateSkillsBuyInBulkCountAndCost", 1, 1);
        ApplySkillsOfflineProgressAndProfit(RootGame.Instance.OfflineTime);
    }

    public override void OnApplicationPause(bool paused)
    {
        base.OnApplicationPause(paused);

        // Nothing is applied while the Loading scene is active.
        if (SceneManager.GetActiveScene().name == "Loading")
            return;

        // Runs only on resume, only with positive offline time, and only after Start has made its
        // own application.
        if (!paused && RootGame.Instance.OfflineTime > 0 && !isPausedForTheFirstTime)
            ApplySkillsOfflineProgressAndProfit(RootGame.Instance.OfflineTime);
    }

    #endregion // BaseBehaviour

    #region Methods

    private void CalculateSkillsBuyInBulkCountAndCost()
    {
        if (RootGame.Instance.buyInBulk.State == BuyInBulk.EBuyState.Max)
        {
            for (int i = 0; i < RootGame.Instance.SKILLS_COUNT; i++)
            {
                sList[i].CalculateBuyInBulkCountAndCost();
            }
        }
    }
    
    private void ApplySkillsOfflineProgressAndProfit(float offlineTime)
    {
        double offlineEarnedExp = 0;
        double learnedEarnedExp = 0;

        for (int i = 0; i < RootGame.Instance.SKILLS_COUNT; i++)
        {
            Skill skill = sList[i];

            // Cleared on every call so an earlier value is not counted again.
            skill.EarnedExpOffline = 0;

            if (skill.isLearning)
            {
                if (offlineTime > 0)
                {
                    // With an owned trainer and learning that finished during the offline time,
                    // the skill works out its own earnings for the whole period. Otherwise the
                    // remaining time is reduced. For example, with 30 s left and 100 s offline, a
                    // skill with a trainer earns offline, while one without ends at -70 s and its
                    // EarnExp is counted.
                    if (RootGame.Instance.sTrainList[(int)skill.Type].isOwned && skill.LearningTimeLeft < offlineTime)
                    {
                        skill.CalculateEarnedExpOffline(offlineTime);
                        offlineEarnedExp += skill.EarnedExpOffline;
                    }
                    else
                    {
                        skill.LearningTimeLeft -= offlineTime;

                        if (skill.LearningTimeLeft <= 0)
                        {
                            // This sum goes only into the displayed text; IncreaseExp below is not
                            // given it.
                            learnedEarnedExp += skill.EarnExp;
                        }
                    }
                }

                // Only the first call starts learning coroutines, so later resumes do not start
                // duplicates.
                if (isPausedForTheFirstTime)
                    StartCoroutine(skill.LearningCoroutine());
            }
        }

        // A negative total is treated as zero.
        if (offlineEarnedExp < 0)
            offlineEarnedExp = 0;

        if (offlineEarnedExp > 0)
            RootGame.Instance.IncreaseExp(offlineEarnedExp);

        // The text shows offlineEarnedExp + learnedEarnedExp, and appears only when offline time
        // reaches Constants.OfflineMinimumTime.
        if (offlineTime >= Constants.OfflineMinimumTime)
            RootGame.Instance.OfflineEarning.uiEarnedOfflineExpTxt.text = RootGame.Instance.ChangeResourceAmountFormat(offlineEarnedExp + learnedEarnedExp, "0") + " Experience Points";

        isPausedForTheFirstTime = false;
    }

    #endregion // Methods

    #region Properties

    public static int MinimumSkillCount
    {
        get
        {
            // Starts from the last skill's count and then compares all skills, including that one.
            // A SKILLS_COUNT of 0 makes the index -1.
            int minCount = RootGame.Instance.sList[RootGame.Instance.SKILLS_COUNT - 1].Count;

            for (int i = 0; i < RootGame.Instance.SKILLS_COUNT; i++)
            {
                Skill skill = RootGame.Instance.sList[i];

                if (skill.Count < minCount)
                    minCount = skill.Count;
            }

            return minCount;
        }
    }

    public static int TotalSkillsUpgradesCount
    {
        get
        {
            int totalCount = 0;

            for (int i = 0; i < RootGame.Instance.SKILLS_COUNT; i++)
            {
                totalCount += RootGame.Instance.sList[i].Count;
            }

            return totalCount;
        }
    }

    public static int LifeTimeSkillsUpgradesCount
    {
        // Reads and writes the counter in RootBase.GP.Statistics rather than a field here.
        get   { return RootBase.GP.Statistics.LifeTimeSkillsUpgradesCount; }
        set   { RootBase.GP.Statistics.LifeTimeSkillsUpgradesCount = value; }
    }

    #endregion // Properties
}
