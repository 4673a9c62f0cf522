/*
 * Tracks per-run counters for achievements and, when a game ends, turns them into progress on each
 * unfinished achievement. When an achievement completes, it unlocks the matching CloudOnce
 * achievement and queues a pop-up. Awake zeroes the counters and finds the MissionController, and
 * Start takes the achievement array from DataSingleton, so AcabarJuego and AumentarCantidadLogro
 * need Start to have run first. AcabarJuego copies several totals from MissionController, then
 * passes every incomplete achievement through the switch that maps each id to a counter. Completed
 * achievements go into a queue that a single coroutine drains, showing them one after another on
 * the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using CloudOnce;

public class LogrosController : MonoBehaviour
{
    public LogroPanel logroPanel;
    /// <summary>
    /// Next achievement id that the TestPetada context menu forces to complete; each use moves it
    /// on by one.
    /// </summary>
    public int currentId = 1;
    public Animator panelAnimator;

    Logro[] logros;
    MissionController missionController;


    [HideInInspector]
    public int enemigosMuertos;
    [HideInInspector]
    public int zombiesMuertos;
    [HideInInspector]
    public int momiasMuertas;
    [HideInInspector]
    public int giantZombiesMuertos;
    [HideInInspector]
    public int dineroConseguido;
    [HideInInspector]
    public int powerUpsCogidos;
    [HideInInspector]
    public int scoreMaster;
    [HideInInspector]
    public int comboWombo;
    [HideInInspector]
    public int masterSkill;
    [HideInInspector]
    public int ultimateMan;
    [HideInInspector]
    public int levelUp;
    [HideInInspector]
    public int zombiePoints;
    [HideInInspector]
    public int giveMePower;
    [HideInInspector]
    public int thatCloud;
    [HideInInspector]
    public float running;
    [HideInInspector]
    public float survivor;
    [HideInInspector]
    public int upgradeMaster;
    [HideInInspector]
    public int skillGod;
    [HideInInspector]
    public int fantasticFour;
    [HideInInspector]
    public int RankMaster;



    /// <summary>
    /// Completed achievements waiting to be shown; LogroCompletado appends and ShowLogros removes
    /// from the front, so pop-ups appear in completion order.
    /// </summary>
    List<Logro> listaLogrosToShow;    
    /// <summary>
    /// True while ShowLogros is running, so later completions only join the queue instead of
    /// starting a second coroutine that would drive the same panel.
    /// </summary>
    bool courutineWorking;

    public void Awake()
    {
        listaLogrosToShow = new List<Logro>();

        missionController = FindObjectOfType<MissionController>();

        ReiniciarLogros();
    }

    void Start()
    {
        logros = DataSingleton.Instance.logros;
    }
       

    /// <summary>
    /// Called from Awake, so each load of this object starts its run counters at zero.
    /// </summary>
    public void ReiniciarLogros()
    {
        enemigosMuertos = 0;
        dineroConseguido = 0;
        zombiesMuertos = 0;
        momiasMuertas = 0;
        giantZombiesMuertos = 0;
        powerUpsCogidos = 0;
        scoreMaster = 0;
        comboWombo = 0;
        running = 0f;
        masterSkill = 0;
        ultimateMan = 0;
        levelUp = 0;
        survivor = 0f;
        zombiePoints = 0;
        giveMePower = 0;
        thatCloud = 0;
    }

    /// <summary>
    /// Refreshes the counters that ids 8, 9, 10, 15, 16, 17 and 19 read from the totals
    /// MissionController keeps; the other counters hold whatever was written into the public fields
    /// during the run.
    /// </summary>
    public void RellenarVariables()
    {
        running = missionController.pasosRecorridos;
        masterSkill = missionController.cartasUsadas;
        ultimateMan = missionController.cantidadUltimateSkillUsadas;
        levelUp = missionController.cantidadPerks;
        zombiePoints = missionController.enemyPoints;
        thatCloud = missionController.vecesEntradaANubes;
        survivor = missionController.tiempoVivo;
    }

   

    public void AcabarJuego()
    {
        // Must come before the loop, or the MissionController-backed counters would still hold
        // their Awake zeros.
        RellenarVariables();
        foreach (Logro logroActivo in logros)
        {
            // Completed achievements are skipped, so their Unlock and pop-up are not triggered
            // again.
            if (logroActivo.estado != EstadoLogro.Completado)
            {
                AumentarCantidadLogro(logroActivo);
            }
        }
    }

    [ContextMenu("2Logros")]
    public void testLogor()
    {
        // Forces a large kill count and evaluates only achievement 0, exercising the unlock and
        // pop-up path from the editor.
        enemigosMuertos = 9999;
        AumentarCantidadLogro(0);
    }

    [ContextMenu("TestPetada")]
    public void testLogor2()
    {
        foreach (Logro logroActivo in logros)
        {
            if (logroActivo.idLogro == currentId)
            {
                LogroCompletado(logroActivo);
            }
        }

        currentId++;
    }


    void LogroCompletado(Logro logro)
    {

        // Maps the internal id to its CloudOnce achievement; an id outside 0 to 19 unlocks nothing
        // but is still queued for display.
        switch (logro.idLogro)
        {
			case 0:
				Achievements.Dontfear.Unlock();
				break;
			case 1:
				Achievements.BANK_DIRECTOR.Unlock();
				break;
			case 2:
				Achievements.ZOMBIE_KILLER.Unlock();
				break;
			case 3:
				Achievements.MUMMY_KILLER.Unlock();
				break;
			case 4:
				Achievements.DAVID_KILLER.Unlock();
				break;
			case 5:
				Achievements.MORE_POWER.Unlock();
				break;
			case 6:
				Achievements.SCORE_MASTER.Unlock();
				break;
			case 7:
				Achievements.COMBO_WOMBO.Unlock();
				break;
			case 8:
				Achievements.RUNNER.Unlock();
				break;
			case 9:
				Achievements.SKILL_MASTER.Unlock();
				break;
			case 10:
				Achievements.ULTIMATE_MAN.Unlock();
				break;
			case 11:
				Achievements.UPGRADE_THE_GAME.Unlock();
				break;
			case 12:
				Achievements.SKILL_GOD.Unlock();
				break;
			case 13:
				Achievements.FANTASTIC_FOUR.Unlock();
				break;
			case 14:
				Achievements.RANK_MAKER.Unlock();
				break;
			case 15:
				Achievements.LEVEL_UP_AGAIN.Unlock();
				break;
			case 16:
				Achievements.TRULY_SURVIVOR.Unlock();
				break;
			case 17:
				Achievements.ZOMBIE_FESTIVAL.Unlock();
				break;
			case 18:
				Achievements.GIVE_ME_POWER.Unlock();
				break;
			case 19:
				Achievements.THAT_CLOUD.Unlock();
				break;

		}

		listaLogrosToShow.Add(logro);
		// The achievement is queued before this check, so an already running coroutine shows it
		// after the current pop-up.
		if (!courutineWorking) 
		{
			StartCoroutine(ShowLogros());
		}	
	}

	/// <summary>
	/// Evaluates only achievements whose idLogro equals id and that are not completed; an id with
	/// no match does nothing.
	/// </summary>
	public void AumentarCantidadLogro(int id)
	{
		foreach (Logro logroActivo in logros)
		{
			if (logroActivo.estado != EstadoLogro.Completado && id == logroActivo.idLogro)
			{
				AumentarCantidadLogro(logroActivo);
			}
		}
	}

	void AumentarCantidadLogro(Logro logro)
	{
		// An id without a case adds 0.
		int cantidad = 0; 
		switch (logro.idLogro)
		{
			case 0:
				cantidad = enemigosMuertos;
				break;
			case 1:
				cantidad = dineroConseguido;
				break;
			case 2:
				cantidad = zombiesMuertos;
				break;
			case 3:
				cantidad = momiasMuertas;
				break;
			case 4:
				cantidad = giantZombiesMuertos;
				break;
			case 5:
				cantidad = powerUpsCogidos;
				break;
			case 6:
				cantidad = scoreMaster;
				break;
			case 7:
				// Combo counts only from 30 up: a combo of 25 adds 0, a combo of 35 adds 35.
				if (comboWombo >= 30)
				{
					cantidad = comboWombo;
				}
				else
				{
					cantidad = 0;
				}
				break;
			case 8:
				// Distance is divided by 25 and rounded to the nearest integer: 140 gives 5.6,
				// which adds 6.
				cantidad = Convert.ToInt32((running/25));
				break;
			case 9:
				cantidad = masterSkill;
				break;
			case 10:
				cantidad = ultimateMan;
				break;
			case 11:
				cantidad = upgradeMaster;
				break;
			case 12:
				cantidad = skillGod;
				break;
			case 13:
				cantidad = fantasticFour;
				break;
			case 14:
				cantidad = RankMaster;
				break;
			case 15:
				cantidad = levelUp;
				break;
			case 16:
				// Adds a fixed 180 once survivor reaches 180, otherwise 0: 200 adds 180, 150 adds
				// 0.
				if (survivor >= 180)
				{
					cantidad = 180;
				} else
				{
					cantidad = 0;
				}
				break;
			case 17:
			cantidad = zombiePoints;
			break;
		case 18:
			// Power-ups count here only from 20 up, while id 5 counts the same value with no
			// threshold.
			if (powerUpsCogidos >= 20)
			{
				cantidad = powerUpsCogidos;
			}
			else
			{
				cantidad = 0;
			}
			break;
		case 19:
			cantidad = thatCloud;
			break;
	}
	
	// A true result means this call brought the achievement to completion, which unlocks it and
	// queues its pop-up.
	bool completado = logro.AumentarCantidadConseguida(cantidad);
		if (completado)
		{      
			LogroCompletado(logro);
		}
	}
	   
	/// <summary>
	/// Each queued achievement is removed and shown, then the coroutine waits until layer 0 of the
	/// panel animator is back in Idle and not transitioning before it moves on.
	/// </summary>
	IEnumerator ShowLogros()
	{
		courutineWorking = true;

        bool salir = false;

        bool animacionTerminada = false;
        while (!salir)
        {
            Logro logroAMostrar = listaLogrosToShow[0];
            listaLogrosToShow.RemoveAt(0);

            logroPanel.MostrarLogo(logroAMostrar);      
            animacionTerminada = false;
            while (!animacionTerminada)
            {
                // Yields before checking, so at least one frame passes after MostrarLogo before
                // Idle is tested.
                yield return null;

                AnimatorStateInfo animatorState = panelAnimator.GetCurrentAnimatorStateInfo(0);

                if (!panelAnimator.IsInTransition(0) && animatorState.IsName("Idle"))
                {
                    animacionTerminada = true;
                }
            }

            // An empty queue hides the panel and ends the loop; otherwise the Again trigger
            // replays the animation for the next entry.
            if (listaLogrosToShow.Count <= 0)
            {
                logroPanel.gameObject.SetActive(false);
                salir = true;
            }
            else
            {               
                Debug.Log("Again ");
                panelAnimator.SetTrigger("Again");
            }
        }
        // Cleared only after the loop ends, so a completion arriving from here on starts a fresh
        // coroutine.
        courutineWorking = false;
    }


}
