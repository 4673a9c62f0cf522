/*
 * Fires a burst of boomerang projectiles from the gun muzzle. TriggerPower resets the counter and
 * fires the first shot at once, and Update fires the rest every msBetweenShots. The last shot
 * removes the card and reports the special attack.
 */
using UnityEngine;
using UnityEngine.UI;

//Componente utilizado cuando se quiere que la tarjeta se llame directamente, sin esperar a recuperarse
public class SniperUltimate : CardTemplate
{
   
    public GameObject projectilPrefab;
    public float projectilSpeed = 2;
    public int numProjectiles = 5;
    private Transform gunMuzzle;
    public int damage;
    public int boomerangHits;
    public float msBetweenShots = 800;
    private float nextShotTime;
    private bool activado;
    private int shotCounts;
    public AudioClip audioFX;
    SkillsFX skillsFX;

    private void Awake()
    {
        gunMuzzle = GameObject.FindGameObjectWithTag("GunMuzzle").transform;
    }

    private void Start()
    {
        skillsFX = FindObjectOfType<SkillsFX>();
    }

    private void Update()
    {
        // Each shot sets nextShotTime for the next one until the count is reached.
        if (activado && Time.timeSinceLevelLoad > nextShotTime)
        {
            Shot();
        }
    }

    public override void TriggerPower()
    {
        shotCounts = 0;
        activado = true;
        if (PerkController.PERK_DURATION_SPECIAL_ATTACK_ACTIVE)
        {
            // This overwrites the field itself, so the count stays 8 for this component from then
            // on.
            numProjectiles = 8;
        }
        Shot();
        DesactivateCard();
    }

    public void Shot()
    {
        GameObject projectilNuevo = Instantiate(projectilPrefab, gunMuzzle.position, gunMuzzle.rotation);
        BoomerangProjectile projectilBoomerang = projectilNuevo.GetComponent<BoomerangProjectile>();
        skillsFX.PlayClip(audioFX);
        projectilBoomerang.setVelocity(projectilSpeed);
        // The power perk doubles the damage of each shot.
        if (PerkController.PERK_POWER_SPECIAL_ATTACK_ACTIVE)
        {
            projectilBoomerang.setDamage(damage * 2);
        }
        else
        {
            projectilBoomerang.setDamage(damage);
        }
        projectilBoomerang.SetBoomerangHits(boomerangHits);
        shotCounts++;
        // With 5 shots every 800 ms, the last one fires 4 * 0.8 = 3.2 s after the trigger.
        nextShotTime = Time.timeSinceLevelLoad + msBetweenShots / 1000;
        if (shotCounts >= numProjectiles)
        {
            activado = false;
            DestroyCard();
            SpecialAttackThrowed();
        }
    }

}
