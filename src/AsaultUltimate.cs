/*
 * Fires a timed ring attack. TriggerPower hides the card's slot and starts a coroutine that fires
 * volleys of 12 pooled projectiles around a circle. When the volleys end, it removes the card and
 * reports the special attack to SpecialSkillController. Awake finds the pool, sound player and
 * spawn point by tag or type, so those scene objects must exist when the card wakes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Componente utilizado cuando se quiere que la tarjeta se llame directamente, sin esperar a recuperarse
public class AsaultUltimate : CardTemplate
{
    public Projectile projectilPrefab;
    public float projectilSpeed = 2;
    public float timeBetweenRounds = 0.4f;
    public AudioClip soundFX;
    private Transform spawnTransform;
    public int damage;
    public PoolObject pool;
    private SkillsFX skillsFX;

    private void Awake()
    {
        pool = GameObject.FindGameObjectWithTag("FirePoolObject").GetComponent<PoolObject>();
        skillsFX = FindObjectOfType<SkillsFX>();
        spawnTransform = GameObject.FindGameObjectWithTag("SkillStartPoint").transform;
    }

    public override void TriggerPower()
    {
        StartCoroutine(ShootUltimate());
        DesactivateCard();
    }

    IEnumerator ShootUltimate()
    {
        Quaternion rotacion = Quaternion.identity;
        // Eighteen rounds give 18/2 = 9 volleys. With the duration perk, the amount
        // Util.DevolverNumeroPorPorcentaje returns for 40 percent of 18 is added before the
        // halving.
        int rondas = 18;
        if (PerkController.PERK_DURATION_SPECIAL_ATTACK_ACTIVE)
        {
            rondas += Util.DevolverNumeroPorPorcentaje(rondas, 40);
        }
        for (int r = 0; r < rondas/2; r++)
        {
            skillsFX.PlayClip(soundFX);
            for (int i = 0; i < 12; i++)
            {
                Projectile projectil = pool.GetObject(spawnTransform.position, rotacion).GetComponent<Projectile>();
                projectil.setVelocity(projectilSpeed);
                if (PerkController.PERK_POWER_SPECIAL_ATTACK_ACTIVE)
                {
                    projectil.setDamage(damage * 2);
                }
                else
                {
                    projectil.setDamage(damage);
                }
                // Twelve steps of 30 degrees make a full turn, so rotacion is back at identity
                // when each volley starts.
                rotacion *= Quaternion.Euler(Vector3.up * 30);
            }
            yield return new WaitForSeconds(timeBetweenRounds);
        }
        // Unity defers Destroy to the end of the frame, so SpecialAttackThrowed still runs after
        // DestroyCard.
        DestroyCard();
        SpecialAttackThrowed();
    }
}
