/*
 * Spawns floating damage numbers for hero attacks in combat and clears them when the game leaves
 * combat. HandleOnAction rate-limits spawning with damageDigitsLastSpawnTime and chooses the
 * critical or normal prefab from the message's second data value. It parents each number under
 * this transform, which is also the container cleared on state changes.
 */
using UnityEngine;
using UnityEngine.UI;

// Класс отвечает за запуск анимации для числа количества получаемого золота или для урона по противнику
public class FloatingNumbersManager : BaseBehaviour
{
    [SerializeField]
    private GameObject mFloatingNumberDamagePrefab;
    [SerializeField]
    private GameObject mFloatingNumberCriticalDamagePrefab;

    [SerializeField]
    private GameObject mFloatingNumberGoldPrefab;
    [SerializeField]
    private Transform mGoldSpawnPoint;

    // Числа урона будут спавниться раз в spawnRate
    private float damageDigitsLastSpawnTime;
    /// <summary>
    /// A hit spawns a number only if more than 0.1 s has passed since the last spawn: after a spawn
    /// at 2.00 s, a hit at 2.05 s shows nothing and one at 2.11 s shows. Dropped hits leave the
    /// timer unchanged.
    /// </summary>
    private float damageDigitsSpawnRate = 0.1f;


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
        if (e.Message == EMessage.HeroAttack && Time.time > damageDigitsLastSpawnTime + damageDigitsSpawnRate)
        {
            if (RootGame.Instance.IsCombatModeActive)
            {
                var damage = (double)e.Data;
                var isCritical = (bool)e.Data2;

                if (isCritical)
                {
                    // Critical numbers live 1.6 s and normal ones 1 s before Spawn's timed Destroy
                    // removes them.
                    var critNumber = Spawn(mFloatingNumberCriticalDamagePrefab, transform, 1.6f);
                    critNumber.GetComponent<Text>().text = ChangeResourceAmountFormat(damage, "0") + " CRIT!";
                }
                else
                {
                    var damageNumber = Spawn(mFloatingNumberDamagePrefab, transform, 1f);
                    damageNumber.GetComponent<Text>().text = ChangeResourceAmountFormat(damage, "0");
                }

                damageDigitsLastSpawnTime = Time.time;
            }
        }
        else if (e.Message == EMessage.RootStateChanged ||
                 e.Message == EMessage.CenterStateChanged ||
                 e.Message == EMessage.SkillBuildingStateChanged)
        {
            // Если было вызвано Уведомление, то цифры не удаляются
            if (RootGame.Instance.State == EState.ThophyNotification)
                return;

            // Numbers are cleared unless the game is in Game state, the center shows Combat and
            // the skill building is in its Skilles state. Destroy is deferred until the end of the
            // frame, so childCount stays constant and the loop visits every child.
            if (RootGame.Instance.State != EState.Game || RootGame.Instance.CenterState != RootGame.ECenterState.Combat || RootGame.Instance.skillBuilding.State != SkillBuilding.EState.Skilles)
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    Destroy(transform.GetChild(i).gameObject);
                }
            }
        }
    }

    #endregion

    private GameObject Spawn(GameObject prefab, Transform spawnPoint, float lifeTime = 1f)
    {
        var floatingNumber = Instantiate(prefab);
        // Passing worldPositionStays as false keeps the prefab's local layout relative to the new
        // parent.
        floatingNumber.transform.SetParent(spawnPoint, false);

        Destroy(floatingNumber, lifeTime);

        return floatingNumber;
    }

    private void DestroyChildrenRecursively(Transform root)
    {
        for (int i = 0; i < root.childCount; i++)
        {
            var child = root.GetChild(i);
            if (child.name != "SpawnPoint")
                GameObject.Destroy(child.gameObject);
            DestroyChildrenRecursively(child);
        }
    }
}
