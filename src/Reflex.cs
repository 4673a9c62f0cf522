/*
 * Slows the game through Time.timeScale while speeding up ComandanteIA by a percentage. When the
 * deadline passes, it undoes both and removes the card.
 */
using UnityEngine;
using UnityEngine.UI;

public class Reflex : CardTemplate
{
    public float timeScale = 0.3f;
    public float msDuration = 4000;
    public float speedAumentado = 30f;
    public float speedAumentadoPerLevel = 30f;
    public AudioClip slowTimeFX;
    public AudioClip UpTimeFX;

    public AudioSource slowTime;
    private float nextTimeDesactivate;
    private bool activado;
    SkillsFX skillsFX;
    ComandanteIA commandante;
    float cantidadSlowDespues;

    private void Awake()
    {
        commandante = FindObjectOfType<ComandanteIA>();
        skillsFX = FindObjectOfType<SkillsFX>();
        slowTime = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>();
    }
    // Update is called once per frame
    void Update()
    {
        if (activado && Time.timeSinceLevelLoad > nextTimeDesactivate)
        {
            // Removes exactly the amount AumentarSpeedPorcentaje returned at the start instead of
            // recomputing the percentage.
            commandante.DisminuirSpeed(cantidadSlowDespues);
            skillsFX.PlayClip(UpTimeFX);
            // With the slow-time perk the game stays at 0.8 speed after the effect instead of
            // going back to normal speed.
            if (PerkController.PERK_SLOW_TIME_ACTIVE)
            {
                Time.timeScale = 0.8f;
            }
            else
            {
                Time.timeScale = 1f;
            }
            DestroyCard();
        }
    }

    public override void TriggerPower()
    {
        base.TriggerPower();
        activado = true;
        // At level 1 the boost is 30 + 30 * 1 = 60 percent.
        cantidadSlowDespues = commandante.AumentarSpeedPorcentaje(speedAumentado + (speedAumentadoPerLevel * currentLevel));
        Time.timeScale = timeScale;
        nextTimeDesactivate = Time.timeSinceLevelLoad + msDuration / 1000;
        slowTime.Play();
        DesactivateCard();
    }
}
