/*
 * Holds the game-mode codes and the static modoSeleccionado that other controllers read to change
 * spawning, experience and difficulty. In terrain-change mode, Update asks EscenarioController for
 * a new terrain every 10 s of level time until the game is over, starting at 10 s.
 */
using UnityEngine;

public class GameModeController : MonoBehaviour
{
    public const int MODO_EASY =0;
    public const int MODO_NORMAL =1;
    public const int MODO_CRAZY =2;
    public const int MODO_CARD_PICKER =3;
    public const int MODO_TERRAIN_CHANGE =4;
    public const int MODO_NO_DEFENSE_SKILL =5;
    public const int MODO_HARD =6;
    public const int MODO_DOBLE_ZOMMBI =7;
    public const int MODO_DOBLE_EXP =8;
    

    public static int modoSeleccionado = MODO_NORMAL;

    private EscenarioController escenarioController;
    private GameController gameController;

    private float nextTerrainChangeTime = 10;


    public void Start()
    {
        escenarioController = FindObjectOfType<EscenarioController>();
        gameController = FindObjectOfType<GameController>();
    }

    public void Update(){

        if (modoSeleccionado == MODO_TERRAIN_CHANGE && !gameController.juegoAcabado && Time.timeSinceLevelLoad > nextTerrainChangeTime){
            escenarioController.SpawnearNuevoEscenario();
            nextTerrainChangeTime = Time.timeSinceLevelLoad + 10;
        }
    }

   
}
