/*
 * Shows a whole-second boss countdown. Start subscribes to RootGame's actions and caches the enemy
 * and text, Update reveals and fills the text once BossTimer reaches five seconds or less, and
 * fail, defeat or sage-reset messages hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossCountdown : BaseBehaviour
{
    private Enemy enemy;

    private Text txtBossCountdown;

    public override void Start()
    {
        base.Start();

        RootGame.Instance.OnAction += HandleOnAction;

        enemy = RootGame.Instance.Enemy;

        txtBossCountdown = gameObject.FindInTree<Text>("TXT_BossCountdown");
    }

    public override void Update()
    {
        base.Update();

        if (enemy.BossTimer <= 5f)
        {
            if (!txtBossCountdown.gameObject.activeSelf)
            {
                txtBossCountdown.gameObject.SetActive(true);
            }

            // Rounding up means 4.2 seconds left shows "5", and the text reads "0" only when the
            // timer is at or below zero.
            int roundUpedTimer = Mathf.CeilToInt(enemy.BossTimer);
            txtBossCountdown.text = roundUpedTimer.ToString();
        }
    }

    public override void HandleOnAction(object sender, GameActionArgs e)
    {
        base.HandleOnAction(sender, e);

        switch (e.Message)
        {
            case EMessage.BossBattleFailed:
            case EMessage.BossDefeated:
            case EMessage.AfterSagesReset:
                txtBossCountdown.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }
}
