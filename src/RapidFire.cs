/*
 * Shortens the gun's shot interval for a set time. TriggerPower applies the level-scaled interval
 * and sets a deadline. Once the deadline passes, Update restores the gun's initial interval and
 * removes the card.
 */
using UnityEngine;
using UnityEngine.UI;

//Componente utilizado cuando se quiere que la tarjeta se llame directamente, sin esperar a recuperarse
public class RapidFire : CardTemplate
{
    public float msRapidFireActive = 2000;
    public float msBetweenShootsInRapidFire = 200;
    public float msBetweenShootsInRapidFirePerLevel;
    private bool activado;
    private Gun gun;
    public AudioClip audioFX;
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
        if (activado && Time.timeSinceLevelLoad> nextTimeDesactivate)
        {
            gun.msBetweenShoots = msBetweenShootsBefore;
            activado = false;
            DestroyCard();
        }
    }

    public override void TriggerPower()
    {
        base.TriggerPower();
        activado = true;
        skillsFX.PlayClip(audioFX);
        msBetweenShootsBefore = gun.initialmsBetweenShoots;
        // Each level cuts the interval further: 200 - 20 * 2 = 160 ms at level 2.
        gun.msBetweenShoots = msBetweenShootsInRapidFire - (msBetweenShootsInRapidFirePerLevel * currentLevel);
        gun.CalcularSiguienteDisparo();
        // msRapidFireActive is in milliseconds, so 2000 gives a 2 s burst.
        nextTimeDesactivate = Time.timeSinceLevelLoad + msRapidFireActive / 1000;
        DesactivateCard();
    }
}
