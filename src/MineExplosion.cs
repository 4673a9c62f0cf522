using UnityEngine;

/// <summary>
/// A placed mine: after msUntilExplosion it damages every enemy within explosionDistance and is
/// gone.
/// </summary>
public class MineExplosion : MonoBehaviour
{
    public float msUntilExplosion = 3000f;
    public int damage;
    public float explosionDistance = 1.5f;

    private SkillsFX skillsFX;
    private EnemyController enemyController;
    private float explosionTime;

    // Start runs after the card has set the fields on the new mine.
    private void Start()
    {
        skillsFX = FindObjectOfType<SkillsFX>();
        enemyController = FindObjectOfType<EnemyController>();
        skillsFX.PlayMineStartFX();
        explosionTime = Time.timeSinceLevelLoad + msUntilExplosion / 1000;
    }

    private void Update()
    {
        if (Time.timeSinceLevelLoad >= explosionTime)
        {
            Explotar();
        }
    }

    private void Explotar()
    {
        foreach (GameObject enemigo in enemyController.GetAllEnemies())
        {
            if (enemigo != null && Vector3.Distance(transform.position, enemigo.transform.position) <= explosionDistance)
            {
                enemigo.GetComponent<LivingEntity>().OnTakeDamage(damage);
            }
        }
        skillsFX.PlayMineExplosionFX();
        enabled = false;
        Destroy(gameObject);
    }
}
