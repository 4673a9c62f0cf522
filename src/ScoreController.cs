/*
 * Keeps a running score split into categories. Every gain passes through AumentarPuntuacion, which
 * doubles it while the one-more-minute perk is active and then refreshes the on-screen text. At
 * game end, JuegoAcabado adds survival-time and best-combo points and converts the score into
 * gold. It then hands every total to MissionController and, when one exists, to LogrosController.
 */
using UnityEngine;
using TMPro;

public class ScoreController : MonoBehaviour
{
    public TextMeshProUGUI scoreTxt;

    [HideInInspector]
    public int enemyKillsPoints;
    [HideInInspector]
    public int comboPoints;
    [HideInInspector]
    public int powerUpPoints;
    [HideInInspector]
    public int timeSurvivePoints;
    [HideInInspector]
    public int maxComboPoints;


    private int maxCombo;

    [HideInInspector]
    public int totalScore;

    [HideInInspector]
    public int totalDinero;

    [HideInInspector]
    public int goldPowerUpsRecogidos;

    /// <summary>
    /// Score time is measured from this controller's Start, not from the level load.
    /// </summary>
    private float initialTime;

    private ComboController comboController;
    private MissionController missionController;
    private LogrosController logrosController;

    void Start()
    {
        comboController = FindObjectOfType<ComboController>();
        missionController = FindObjectOfType<MissionController>();
        logrosController= FindObjectOfType<LogrosController>();
        totalScore = 0;
        enemyKillsPoints = 0;
        comboPoints = 0;
        powerUpPoints = 0;
        timeSurvivePoints = 0;
        maxComboPoints = 0;
        goldPowerUpsRecogidos = 0;
        PonerTextoPuntuacion();
        initialTime = Time.timeSinceLevelLoad;
    }

    public void JuegoAcabado()
    {
        float timeSurvive = Time.timeSinceLevelLoad - initialTime;
        // Ten points per second survived, e.g. 42.36 s → 424.
        int timePoints = Mathf.RoundToInt((timeSurvive) * 10);
        timeSurvivePoints += timePoints;
        AumentarPuntuacion(timePoints);
        maxCombo = comboController.maxCombo;
        // Fifty points per step of the best combo.
        maxComboPoints = maxCombo * 50;
        AumentarPuntuacion(maxCombo * 50);
        // Called after the final additions so the gold reflects the complete score.
        DarDineroXPuntuacion();
        missionController.tiempoVivo = timeSurvive;
        missionController.scoreObtenido = totalScore;
        missionController.dineroConseguido = totalDinero;
        missionController.enemyPoints = enemyKillsPoints;
        missionController.powerUpsPoints = powerUpPoints;
        missionController.comboPoints = comboPoints;
        missionController.timePoints = timeSurvivePoints;
        missionController.maxComboPoints = maxComboPoints;
        missionController.AcabarJuego();
        // Achievements are reported only when a LogrosController exists.
        if (logrosController != null) {
            logrosController.dineroConseguido = totalDinero;
            logrosController.scoreMaster = totalScore;
            logrosController.comboWombo = comboController.maxCombo;
            logrosController.AcabarJuego();
        }
    }

    public void DarDineroXPuntuacion()
    {
        // Score divided by 15 and rounded (3000 → 200), plus 100 per gold power-up.
        totalDinero =Mathf.RoundToInt(totalScore/15f);
        totalDinero += goldPowerUpsRecogidos * 100;

        switch (GameModeController.modoSeleccionado)
        {
            case GameModeController.MODO_EASY:
                // Integer scaling by mode: 400 becomes 266 on easy and 533 on hard; other modes
                // are left unchanged.
                totalDinero = totalDinero*100 / 150;
                break;
            case GameModeController.MODO_HARD:
                totalDinero = totalDinero * 200 / 150;
                break;
        }
        // Doubling comes before the flat bonuses, so they are never doubled. E.g. 300 on hard →
        // 400, then ×2 → 800, then +1000 → 1800.
        if (PerkController.PERK_DIE_FOR_GOLD_ACTIVE)
        {
            totalDinero *= 2;
        }
        if (PerkController.PERK_BLACK_MARKET_ACTIVE)
        {
            totalDinero += 1000;
        }
        totalDinero += PerkController.PERK_MORE_GOLD_ACTIVE * 500;
        DEngine.instance.AumentarDinero(totalDinero);
    }

    public void EnemigoMuerto()
    {
        enemyKillsPoints += 100;
        AumentarPuntuacion(100);
    }

    public void ComboFinalizado(int comboQuantity)
    {
        comboPoints += 50 * comboQuantity;
        AumentarPuntuacion(50 * comboQuantity);
    }

    public void PowerUpRecogido()
    {
        if (logrosController != null)
        {
            logrosController.powerUpsCogidos++;
        }
        powerUpPoints += 100;
        AumentarPuntuacion(100);
    }

    /// <summary>
    /// The doubling applies only to totalScore. The category fields keep their unmultiplied values,
    /// so with the perk active a kill adds 100 to enemyKillsPoints but 200 to totalScore.
    /// </summary>
    public void AumentarPuntuacion(int puntuacion)
    {
        if (PerkController.PERK_ONE_MORE_MIN_ACTIVE)
        {
            puntuacion *= 2;
        }
        totalScore += puntuacion;
        PonerTextoPuntuacion();
    }

    private void PonerTextoPuntuacion()
    {
        scoreTxt.text = totalScore.ToString();
    }
}
