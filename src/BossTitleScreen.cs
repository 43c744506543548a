/*
 * Drives boss title animations from RootGame messages: Start subscribes and caches the Animator,
 * and each message then passes through two switches.
 */
using UnityEngine;

public class BossTitleScreen : BaseBehaviour
{
    private Enemy enemy;

    private Animator animator;

    public override void Start()
    {
        base.Start();

        RootGame.Instance.OnAction += HandleOnAction;

        enemy = RootGame.Instance.Enemy;

        animator = GetComponent<Animator>();
    }

    public override void HandleOnAction(object sender, GameActionArgs e)
    {
        base.HandleOnAction(sender, e);

        // A root, center or skill-building state change resets the animator with the "Empty"
        // trigger, but only while combat mode is off.
        switch (e.Message)
        {
            case EMessage.RootStateChanged:
            case EMessage.CenterStateChanged:
            case EMessage.SkillBuildingStateChanged:
                if (!RootGame.Instance.IsCombatModeActive)
                {
                    animator.SetTrigger("Empty");
                }
                break;
            default:
                break;
        }

        // Battle triggers fire only in combat mode, so boss messages received outside combat leave
        // the animation unchanged, and a state change during combat sets no trigger at all.
        if (RootGame.Instance.IsCombatModeActive)
        {
            switch (e.Message)
            {
                case EMessage.MiniBossBattleStarted:
                    animator.SetTrigger("MiniBoss");
                    break;
                case EMessage.BossBattleStarted:
                    animator.SetTrigger("Boss");
                    break;
                case EMessage.BossBattleFailed:
                    animator.SetTrigger("BattleFailed");
                    break;
                case EMessage.BossDefeated:
                    animator.SetTrigger("BossDefeated");
                    break;
                default:
                    break;
            }
        }
    }
}
