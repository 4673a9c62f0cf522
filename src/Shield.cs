/*
 * Protects the player for a set time. TriggerPower spawns the shield effect on the player and
 * calls SetShield(true). After the deadline, Update destroys the effect, calls SetShield(false)
 * and removes the card.
 */
using UnityEngine;

//Componente utilizado cuando se quiere que la tarjeta se llame directamente, sin esperar a recuperarse
public class Shield : CardTemplate
{
    public float msShieldActive = 15000;
    public GameObject shieldFX;
    public AudioClip soundFX;
    private bool activado;
    private LivingEntity playerEntity;
    private float nextTimeDesactivate;
    private Transform spawnTransform;
    private GameObject fxToDestroy;

    SkillsFX skillFX;

    private void Start()
    {
        skillFX = FindObjectOfType<SkillsFX>();
        GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
        spawnTransform = playerObject.transform;
        playerEntity = playerObject.GetComponent<LivingEntity>();
    }

    void Update()
    {
        if (activado && Time.timeSinceLevelLoad > nextTimeDesactivate)
        {
            Destroy(fxToDestroy);
            playerEntity.SetShield(false);
            activado = false;
            DestroyCard();
        }
    }

    public override void TriggerPower()
    {
        base.TriggerPower();
        fxToDestroy = Instantiate(shieldFX, shieldFX.transform.position, shieldFX.transform.rotation);
        // With worldPositionStays false, the prefab's own position and rotation become offsets
        // from the player, so the effect moves with them.
        fxToDestroy.transform.SetParent(spawnTransform, false);
        skillFX.PlayClip(soundFX);
        activado = true;
        playerEntity.SetShield(true);
        // The default 15000 ms gives a 15 s shield.
        nextTimeDesactivate = Time.timeSinceLevelLoad + msShieldActive / 1000;
        DesactivateCard();
    }
}
