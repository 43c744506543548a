/*
 * After either sages reset message, checks the restart trophy against the game restart statistic.
 * The trophy is chosen by the enum value used as a list index. It activates phases while the value
 * meets the goal and then updates its progress.
 */
#region Using Statements

using System.Collections.Generic;

#endregion

/// <summary>
/// Trophies transcension manager.
/// </summary>
public class TrophiesTtManager : BaseBehaviour
{
    #region Fields

    private List<TrophyTT> trophiesTTList;

    #endregion // Fields

    #region BaseBehaviour

    public override void Awake()
    {
        base.Awake();

        trophiesTTList = RootGame.Instance.trophiesTTList;
    }

    public override void Start()
    {
        base.Start();

        RootGame.Instance.OnAction += HandleOnAction;
    }

    private void HandleOnAction(object sender, GameActionArgs e)
    {
        if (e.Message == EMessage.AfterSagesReset || e.Message == EMessage.AfterSagesPlatinumReset)
            CheckTrophiesTtEarned(Statistics.RestartGameTimes, TrophyTT.EType.RestartGameTimes);
    }

    #endregion // BaseBehaviour

    #region Methods

    /// <summary>
    /// Checks the trophies TT earned.
    /// </summary>
    /// <param name="currentValue">Value.</param>
    public void CheckTrophiesTtEarned(double currentValue, TrophyTT.EType trophyType)
    {
        TrophyTT trophyTT = trophiesTTList[(int)trophyType];

        // A trophy whose last phase is already done returns here, before its progress is updated.
        if (trophyTT.IsLastPhaseAchieved)
            return;

        // Several goals can be passed in one call; unlike CheckTrophy in the achievements manager,
        // no Notify follows.
        while (currentValue >= trophyTT.GoalValue && !trophyTT.IsLastPhaseAchieved)
        {
            trophyTT.Activate();
        }

        trophyTT.SetCurrentProgress();
    }
    #endregion // Methods
}
