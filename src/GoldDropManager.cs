/*
 * Shows an animated gold label each time an enemy is defeated in combat and removes the labels
 * when play leaves combat. Each label is spawned under mSpawnPoint and shows the enemy's GoldDrop
 * as a whole number. It also carries the Gold total read at spawn time, which the GoldDrop
 * component sends back with GoldDropReachedUIText when its Destroy is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldDropManager : BaseBehaviour
{
    [SerializeField]
    private GameObject mGoldPrefab;
    [SerializeField]
    private GameObject mSpawnPoint;


    #region MonoBehaviour

    public override void Start()
    {
        base.Start();

        RootGame.Instance.OnAction += HandleOnAction;
    }

    #endregion

    #region Handlers

    private void HandleOnAction(object sender, GameActionArgs e)
    {
        if (e.Message == EMessage.EnemyDefeated)
        {
            if (RootGame.Instance.IsCombatModeActive)
            {
                GameObject goldDropGo = Instantiate(mGoldPrefab);
                goldDropGo.transform.SetParent(mSpawnPoint.transform, false);

                // Число в GoldDrop примет то значение, на котором действие дошло до окошка отображения текущего золота
                goldDropGo.GetComponent<GoldDrop>().goldAmountOnUIReached = RootGame.Instance.Gold;

                goldDropGo.GetComponent<Text>().text = ChangeResourceAmountFormat(RootGame.Instance.Enemy.GoldDrop, "0");

                // Запуск анимации выпадения золота
                Animator animator = goldDropGo.GetComponent<Animator>();
                // Random.Range with int bounds excludes the upper one, so the animation is one of
                // Appear1 to Appear4.
                var animationName = string.Format("Appear{0}", Random.Range(1, 5));
                animator.Play(animationName);
            }
        }
        else if (e.Message == EMessage.RootStateChanged ||
                 e.Message == EMessage.CenterStateChanged ||
                 e.Message == EMessage.SkillBuildingStateChanged)
        {
            // Если было вызвано Уведомление, то цифры не удаляются
            if (RootGame.Instance.State == EState.ThophyNotification)
                return;

            // Labels are cleared unless the state is Game, the center state is Combat and the
            // skill building is Skilles; the notification state returns earlier and keeps them.
            if (RootGame.Instance.State != EState.Game || RootGame.Instance.CenterState != RootGame.ECenterState.Combat || RootGame.Instance.skillBuilding.State != SkillBuilding.EState.Skilles)
            {
                for (int i = 0; i < mSpawnPoint.transform.childCount; i++)
                {
                    Destroy(mSpawnPoint.transform.GetChild(i).gameObject);
                }
            }
        }
    }

    #endregion
}
