/*
 * Fires a single projectile from the tagged gun muzzle and removes the card at once, with no timed
 * phase.
 */
using UnityEngine;

//Componente utilizado cuando se quiere que la tarjeta se llame directamente, sin esperar a recuperarse
public class PowerShoot : CardTemplate
{
    public Projectile projectilPrefab;
    public float projectilSpeed = 2;
    private Transform gunMuzzle;
    public int damage;
    public int damagePerLevel;
    public AudioClip audioClip;

    SkillsFX skillsFX;

    private void Awake()
    {
        skillsFX = FindObjectOfType<SkillsFX>();
        gunMuzzle = GameObject.FindGameObjectWithTag("GunMuzzle").transform;
    }

    public override void TriggerPower()
    {
        base.TriggerPower();
        Projectile projectile = Instantiate(projectilPrefab, gunMuzzle.position, gunMuzzle.rotation);
        // The scale is set outright, replacing the prefab's own scale with half size on every
        // axis.
        projectile.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        projectile.setVelocity(projectilSpeed);
        // Damage grows linearly with level: damage 10 and damagePerLevel 5 give 15 at level 1.
        projectile.setDamage(damage + (damagePerLevel * currentLevel));
        skillsFX.PlayClip(audioClip);
        DestroyCard();
    }
}
