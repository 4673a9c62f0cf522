/*
 * Gives the player a speed boost for a set time and leaves a trail of blood effects on the ground.
 * Update spawns a drop at each interval. After the deadline it removes the boost, reports the
 * special attack and removes the card.
 */
using UnityEngine;

//Componente utilizado cuando se quiere que la tarjeta se llame directamente, sin esperar a recuperarse
public class ScoutUltimate : CardTemplate
{
    public float msSprintActive = 2000;
    public float speedAdded = 1.5f;
    private bool activado;
    /// <summary>
    /// Found on the Player-tagged object; both the boost and its removal go through this interface.
    /// </summary>
    private ISlowable playerEntity;
    private float nextTimeDesactivate;
    public GameObject bloodEffectPrefab;
    public float msBetweenDrops = 400;
    private AudioSource audioFX;
    private float nextTimeDrop;
    private Transform spawnTransform;
    /// <summary>
    /// Keeps the amount actually added, so the removal matches it even with the power perk.
    /// </summary>
    private float speedAplicada;

    private void Start()
    {

        playerEntity = GameObject.FindGameObjectWithTag("Player").GetComponent<ISlowable>();
        audioFX = GetComponent<AudioSource>();
        spawnTransform = GameObject.FindGameObjectWithTag("SkillStartPoint").transform;
    }

    private void Update()
    {
        if (activado)
        {
            if (Time.timeSinceLevelLoad > nextTimeDrop)
            {
                // Drops sit at height 0.01, just above the ground, under the skill start point.
                Vector3 posicion = new Vector3(spawnTransform.position.x, 0.01f, spawnTransform.position.z);
                Instantiate(bloodEffectPrefab, posicion, bloodEffectPrefab.transform.rotation);
                nextTimeDrop = Time.timeSinceLevelLoad + msBetweenDrops / 1000;
            }
            if (Time.timeSinceLevelLoad > nextTimeDesactivate)
            {
                // Removes what TriggerPower added: 1.35 times speedAdded with the power perk.
                playerEntity.OnSlow(speedAplicada);
                activado = false;
                SpecialAttackThrowed();
                DestroyCard();
            }
        }
    }

    public override void TriggerPower()
    {
        activado = true;
        if (PerkController.PERK_POWER_SPECIAL_ATTACK_ACTIVE)
        {
            speedAplicada = speedAdded * 1.35f;
        }
        else
        {
            speedAplicada = speedAdded;
        }
        playerEntity.OnSpeedUp(speedAplicada);
        if (PerkController.PERK_DURATION_SPECIAL_ATTACK_ACTIVE)
        {
            // The duration perk stretches 2000 ms to 2800 ms, so the sprint lasts 2.8 s.
            nextTimeDesactivate = Time.timeSinceLevelLoad + msSprintActive * 1.4f / 1000;
        }
        else
        {
            nextTimeDesactivate = Time.timeSinceLevelLoad + msSprintActive / 1000;
        }
        activado = true;
        // The first drop comes one interval after the trigger, 0.4 s with the default 400 ms.
        nextTimeDrop = Time.timeSinceLevelLoad + msBetweenDrops / 1000;
        audioFX.Play();
        DesactivateCard();
    }

}
