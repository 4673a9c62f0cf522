/*
 * Sprays projectiles in a spiral. After TriggerPower, Update fires one projectile per interval
 * from the skill start point, each turned 20 degrees further than the last, until the level-scaled
 * total is reached.
 */
using UnityEngine;

//Componente utilizado cuando se quiere que la tarjeta se llame directamente, sin esperar a recuperarse
public class SpiralShoot : CardTemplate
{

    public int totalProjectiles = 100;
    public int totalProjectilesPêrLevel;
    public float msBetweeenShoots = 100;
    public Projectile projectilPrefab;
    public float projectilSpeed = 2;
    public AudioClip soundFX;
    public int damage;
    private float nextShotTime;
    private int projectilesLanzados;
    private Quaternion rotacion;
    private bool activado;
    private Transform posicionDisparo;
    private SkillsFX skillFX;


    private void Awake()
    {
        skillFX = FindObjectOfType<SkillsFX>();
        posicionDisparo = GameObject.FindGameObjectWithTag("SkillStartPoint").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (activado && Time.timeSinceLevelLoad > nextShotTime)
        {
            Shoot();
        }
    }

    public void Shoot()
    {
        Projectile projectile = Instantiate(projectilPrefab, posicionDisparo.position, rotacion);
        projectile.setVelocity(projectilSpeed);
        projectile.setDamage(damage);
        // Eighteen shots make a full turn around the vertical axis.
        rotacion *= Quaternion.Euler(Vector3.up * 20);
        nextShotTime = Time.timeSinceLevelLoad + msBetweeenShoots / 1000;
        projectilesLanzados++;
        skillFX.PlayClip(soundFX);
        // The total is totalProjectiles plus totalProjectilesPêrLevel per level, so 100 + 5 * 2 =
        // 110 at level 2. At 100 ms apart, 100 shots take about 10 s.
        if (projectilesLanzados >= totalProjectiles + (totalProjectilesPêrLevel * currentLevel))
        {
            activado = false;
            // Deactivating first stops Update from firing again before the deferred destroy takes
            // effect.
            gameObject.SetActive(false);
            DestroyCard();
        }
    }

    public override void TriggerPower()
    {
        base.TriggerPower();
        activado = true;
        projectilesLanzados = 0;
        rotacion = Quaternion.identity;
        // The first shot fires on the next Update whose time is past this moment.
        nextShotTime = Time.timeSinceLevelLoad;
        DesactivateCard();
    }
}
