/*
 * Spawns one projectile for each PartnerAttack message raised by the root game's action event.
 * Each projectile is parented under this object, placed at the spawn point's world position, and
 * moved toward this object's local origin by a coroutine. Every projectile is destroyed one second
 * after it is created, whether or not it has arrived.
 */
#region Using Statements

using System.Collections;
using UnityEngine;
#endregion

/// Projectiles manager for partners.
public class PartnerProjectilesManager : BaseBehaviour
{
    #region Fields

    [SerializeField]
    private Transform spawnPoint;
    [SerializeField]
    private Transform projectilePrefab;

    #endregion // Fields

    #region BaseBehaviour
    public override void Start()
    {
        base.Start();

        // The handler is attached in Start, so attack messages raised before Start are not seen
        // here.
        RootGame.Instance.OnAction += HandleOnAction;
    }

    private void HandleOnAction(object sender, GameActionArgs e)
    {
        if (e.Message == EMessage.PartnerAttack)
        {
            Transform projectile = Instantiate(projectilePrefab);
            // Passing false keeps the prefab's local values; the next line then overwrites the
            // position with the spawn point's world position.
            projectile.SetParent(transform, false);
            projectile.position = spawnPoint.position;
            Destroy(projectile.gameObject, 1);
            StartCoroutine(MoveProjectile(projectile));
        }
    }

    /// <summary> Moves the projectile. </summary>
    /// <returns>The projectile.</returns>
    /// <param name="projectile">Projectile.</param>
    private IEnumerator MoveProjectile(Transform projectile)
    {
        RectTransform projectileRectTransform = projectile.GetComponent<RectTransform>();

        float t = 0;
        while (t <= 1)
        {
            t += Time.deltaTime;
            // Each frame moves from the current position toward the origin by the share t, and t
            // keeps growing. At 60 fps the first frame moves about 1.7% of the gap, and later
            // frames move larger shares. Once t passes 1, after about one second, the loop ends,
            // which matches the one-second Destroy.
            projectile.localPosition = Vector3.Lerp(projectile.localPosition, Vector3.zero, t);
            yield return null;
        }
    }
    #endregion // BaseBehaviour
}
