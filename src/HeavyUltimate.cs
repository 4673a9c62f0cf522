/*
 * Temporarily raises the gun's fire rate. TriggerPower swaps Gun.msBetweenShoots and sets
 * Gun.heavyUltimate. Once the deadline passes, Update restores the interval, clears the flag,
 * reports the special attack and removes the card.
 */
using UnityEngine;
using UnityEngine.UI;

//Componente utilizado cuando se quiere que la tarjeta se llame directamente, sin esperar a recuperarse
public class HeavyUltimate : CardTemplate
{
    public float msRapidFireActive = 2000;
    public float msBetweenShootsInRapidFire = 100;
    public AudioClip audioFX;
    private bool activado;
    private Gun gun;
    private float nextTimeDesactivate;
    private float msBetweenShootsBefore;
    SkillsFX skillsFX;

    void Start()
    {
        skillsFX = FindObjectOfType<SkillsFX>();
        gun = FindObjectOfType<Gun>();
    }

    // Update is called once per frame
    void Update()
    {
        if (activado && Time.timeSinceLevelLoad > nextTimeDesactivate)
        {
            gun.msBetweenShoots = msBetweenShootsBefore;
            gun.heavyUltimate = false;
            activado = false;
            SpecialAttackThrowed();
            DestroyCard();
        }
    }

    public override void TriggerPower()
    {
        activado = true;
        skillsFX.PlayClip(audioFX);
        // The restore value is the gun's initial interval, not the value it held before the swap,
        // so the gun returns to its base rate.
        msBetweenShootsBefore = gun.initialmsBetweenShoots;
        if (PerkController.PERK_POWER_SPECIAL_ATTACK_ACTIVE)
        {
            // The power perk halves the interval, so 100 ms becomes 50 ms and the fire rate
            // doubles.
            gun.msBetweenShoots = msBetweenShootsInRapidFire/2;
        }
        else
        {
            gun.msBetweenShoots = msBetweenShootsInRapidFire;
        }
        if (PerkController.PERK_DURATION_SPECIAL_ATTACK_ACTIVE)
        {
            // With the duration perk, 2000 ms becomes 2800 ms, so the effect lasts 2.8 s.
            msRapidFireActive = msRapidFireActive * 1.4f;
        }
        nextTimeDesactivate = Time.timeSinceLevelLoad + msRapidFireActive / 1000;
        gun.heavyUltimate = true;
        DesactivateCard();
    }
}
