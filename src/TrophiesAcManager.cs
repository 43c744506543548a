/*
 * On each SkillPurchased message, updates two achievement trophies. The bought skill's own trophy
 * is checked against that skill's count. The last trophy in the list is checked against the
 * smallest count among all skills. It then notifies that trophies were checked.
 */
#region Using Statements

using System.Collections.Generic;

#endregion

/// <summary>
/// Trophies achievements manager.
/// </summary>
public class TrophiesAcManager : BaseBehaviour
{
    #region Fields

    private List<TrophyAC> trophiesACList;

    #endregion // Fields
    #region BaseBehaviour
    public override void Awake()
    {
        base.Awake();

        trophiesACList = RootGame.Instance.trophiesACList;
    }

    public override void Start()
    {
        base.Start();

        RootGame.Instance.OnAction += HandleOnAction;
    }

    private void HandleOnAction(object sender, GameActionArgs e)
    {
        if (e.Message == EMessage.SkillPurchased)
        {
            // The sender must be the purchased Skill; the cast throws for any other type.
            Skill skill = (Skill)sender;
            // Progressive Gains
            if (!skill.trophyAC.IsLastPhaseAchieved)
                CheckTrophy(skill.trophyAC, skill.Count);
            // Fellowship
            TrophyAC trophyAC = trophiesACList[trophiesACList.Count - 1];
            // The last list entry is the one checked with the minimum count over all skills.
            if (!trophyAC.IsLastPhaseAchieved)
                CheckTrophy(trophyAC, SkillsManager.MinimumSkillCount);

            RootGame.Instance.Notify(EMessage.TrophiesAcWereChecked);
        }
    }

    #endregion // BaseBehaviour

    #region Methods

    private void CheckTrophy(TrophyAC trophyAC, int currentValue)
    {
        bool isActivated = false;

        // Each pass activates one phase. The loop stops once GoalValue exceeds currentValue or the
        // last phase is reached, so a value that jumps past several goals activates several phases
        // in one call.
        while (currentValue >= trophyAC.GoalValue && !trophyAC.IsLastPhaseAchieved)
        {
            trophyAC.Activate();

            isActivated = true;
        }

        // Notify runs at most once per check, however many phases were activated.
        if (isActivated)
            trophyAC.Notify();

        trophyAC.SetCurrentProgress(currentValue);
    }

    #endregion // Methods
}
