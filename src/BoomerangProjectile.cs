using UnityEngine;

/// <summary>
/// Projectile that, after each hit, turns to the nearest other living enemy until its hits are used
/// up.
/// </summary>
public class BoomerangProjectile : Projectile
{
    private int boomerangHits;
    private EnemyController enemyController;

    protected override void Awake()
    {
        base.Awake();
        enemyController = FindObjectOfType<EnemyController>();
    }

    public void SetBoomerangHits(int hits)
    {
        boomerangHits = hits;
    }

    protected override void OnEnemyHit(Collider other)
    {
        HitDamage(other);
        boomerangHits--;
        // The search starts at the enemy just hit, which it skips by its minimum distance.
        GameObject siguiente = null;
        if (boomerangHits > 0)
        {
            siguiente = enemyController.FindCloseEnemyForBoomerangFrom(other.transform.position);
        }
        if (siguiente == null)
        {
            Destruir();
            return;
        }
        transform.LookAt(new Vector3(siguiente.transform.position.x, transform.position.y, siguiente.transform.position.z));
    }
}
