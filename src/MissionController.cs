/*
 * Keeps per-run statistics in public fields and, when a game ends, turns them into progress on the
 * player's selected missions. Start fetches the selected missions from MissionsSingleton and
 * zeroes the counters. AcabarJuego then passes each mission through a switch that picks the
 * counter for its idMision and adds that amount. LogrosController also reads several of these
 * totals when a game ends, so they need to be final by then.
 */
using System;
using UnityEngine;

public class MissionController : MonoBehaviour
{

    Mission[] activeMissions;

    [HideInInspector]
    public int powerUpsCogidos;
    [HideInInspector]
    public int enemigosMatados;
    [HideInInspector]
    public float conseguirExp;
    [HideInInspector]
    public float pasosRecorridos;
    [HideInInspector]
    public float tiempoVivo;
    [HideInInspector]
    public int scoreObtenido;
    [HideInInspector]
    public int dineroConseguido;
    [HideInInspector]
    public int vecesEntradaANubes;
    [HideInInspector]
    public int cantidadPerks;
    [HideInInspector]
    public int cantidadMomias;
    [HideInInspector]
    public int cantidadZombies;
    [HideInInspector]
    public int cantidadGiantZombies;
    [HideInInspector]
    public int cartasUsadas;
    [HideInInspector]
    public int cantidadCombos;
    [HideInInspector]
    public int maxCombo;
    [HideInInspector]
    public int cantidadUltimateSkillUsadas;
    [HideInInspector]
    public int bulletsHited;
    [HideInInspector]
    public int injuredTimes;

    [HideInInspector]
    public int enemyPoints = 0;
    [HideInInspector]
    public int maxComboPoints = 0;
    [HideInInspector]
    public int timePoints = 0;
    [HideInInspector]
    public int comboPoints = 0;
    [HideInInspector]
    public int powerUpsPoints = 0;


    /// <summary>
    /// Set true when any mission reports completion in AcabarJuego; only Start sets it back to
    /// false.
    /// </summary>
    [HideInInspector]
    public bool misionTerminada = false;


    // Use this for initialization
    void Start()
    {
        activeMissions = MissionsSingleton.Instance.RecuperarMissionesSeleccionadas();
        misionTerminada = false;
        ReiniciarVariables();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Zeroes the statistics counters; the five point fields are set only by their initializers.
    /// </summary>
    void ReiniciarVariables()
    {
        powerUpsCogidos = 0;
        enemigosMatados = 0;
        conseguirExp = 0;
        scoreObtenido = 0;
        dineroConseguido = 0;
        vecesEntradaANubes = 0;
        cantidadPerks = 0;
        cantidadZombies = 0;
        cantidadMomias = 0;
        cantidadGiantZombies = 0;
        cartasUsadas = 0;
        pasosRecorridos = 0;
        cantidadCombos = 0;
        maxCombo = 0;
        cantidadUltimateSkillUsadas = 0;
        tiempoVivo = 0;
        bulletsHited = 0;
        injuredTimes = 0;
    }

    public void AcabarJuego()
    {
        // Unlike the achievement loop, no completion filter is applied here; every selected
        // mission receives its amount.
        foreach (Mission missionActiva in activeMissions)
        {
            AumentarCompletadoMission(missionActiva);
        }
    }

    void AumentarCompletadoMission(Mission mission)
    {
        bool completada;
        // An id without a case adds 0.
        int cantidad = 0;

        switch (mission.idMision)
        {
            case 0:

                cantidad = powerUpsCogidos;

                break;

            case 1:
                cantidad = dineroConseguido;
                break;

            case 2:
                cantidad = scoreObtenido;
                break;

            case 3:
                cantidad = enemigosMatados;
                break;

            case 4:
                cantidad = vecesEntradaANubes;
                break;

            case 5:
                // Experience is a float, rounded to the nearest integer: 12.7 adds 13.
                cantidad = Convert.ToInt32(conseguirExp);
                break;

            case 6:
                cantidad = cantidadPerks;
                break;

            case 7:
                cantidad = cantidadZombies;
                break;

            case 8:
                cantidad = cantidadMomias;
                break;

            case 9:
                cantidad = cantidadGiantZombies;
                break;

            case 10:
                cantidad = cartasUsadas;
                break;

            case 11:
                // Same conversion as the running achievement: 140 steps gives 5.6, which adds 6.
                cantidad = Convert.ToInt32(pasosRecorridos/25);
                break;

            case 12:
                cantidad = cantidadCombos;
                break;

            case 13:
                cantidad = maxCombo;
                break;

            case 14:
                cantidad = cantidadUltimateSkillUsadas;
                break;

            case 15:
                Debug.Log("Tiempo vivo en float: " + tiempoVivo);
                Debug.Log("Tiempo vivo en int: " + Convert.ToInt32(tiempoVivo));
                // Alive time is rounded to the nearest integer: 59.6 adds 60.
                cantidad = Convert.ToInt32(tiempoVivo);
                break;

            case 16:
                // Adds a fixed 1 each time this mission is evaluated, independent of any counter.
                cantidad = 1;
                break;

            case 17:
                cantidad = this.bulletsHited;
                break;

            case 18:

                cantidad = this.injuredTimes;
                break;

            case 19:
                cantidad = this.enemyPoints;
                break;

            case 20:

                cantidad = this.comboPoints;
                break;

            case 21:
                cantidad = this.powerUpsPoints;
                break;

            case 22:

                cantidad = this.timePoints;
                break;

            case 23:

                cantidad = this.maxComboPoints;
                break;
        }

        // A true result marks that a mission finished, and misionTerminada stays true even if
        // later missions in the loop do not finish.
        completada = mission.AumentarCantidadCompletada(cantidad);
        if (completada)
        {
            misionTerminada = true;
        }
    }


}
