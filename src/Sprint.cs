/*
 * Speeds up the player for a set time through its ISlowable component. When the deadline passes,
 * it removes the same amount and then removes the card.
 */
using UnityEngine;

//Componente utilizado cuando se quiere que la tarjeta se llame directamente, sin esperar a recuperarse
public class Sprint : CardTemplate
{

    public float msSprintActive = 2000;
    public float speedAdded = 1.5f;
    public float speedAddedPerLevel;
    private bool activado;
    private ISlowable playerEntity;
    private float nextTimeDesactivate;
    SkillsFX skillFX;


    private void Start()
    {
        skillFX = FindObjectOfType<SkillsFX>();
        playerEntity = GameObject.FindGameObjectWithTag("Player").GetComponent<ISlowable>();
    }

    void Update()
    {
        if (activado && Time.timeSinceLevelLoad > nextTimeDesactivate)
        {
            if (playerEntity != null)
            {
                // The amount is recomputed from the same fields, so it cancels the boost only if
                // currentLevel, speedAdded and speedAddedPerLevel are unchanged since the trigger.
                playerEntity.OnSlow(speedAdded + (speedAddedPerLevel*currentLevel));
            }
            activado = false;
            DestroyCard();
        }
    }

    public override void TriggerPower()
    {
        base.TriggerPower();
        skillFX.PlaySprintFX();
        activado = true;
        if (playerEntity != null)
        {
            // At level 1 with speedAddedPerLevel 0.5, the boost is 1.5 + 0.5 = 2.
            playerEntity.OnSpeedUp(speedAdded + (speedAddedPerLevel * currentLevel));
        }
        nextTimeDesactivate = Time.timeSinceLevelLoad + msSprintActive / 1000;
        DesactivateCard();
    }

}
