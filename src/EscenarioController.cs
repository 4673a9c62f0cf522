/*
 * Loads one of four terrain scenes additively on top of the running scene and rotates through them
 * for the terrain-change mode. The static escenarioSeleccionado picks the first one in Start;
 * SpawnearNuevoEscenario loads the next in a 0–3 cycle and unloads the terrains already present.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EscenarioController : MonoBehaviour
{   
    public static int escenarioSeleccionado = 0;

    int modoCambioTerreno;

	void Start(){
        LoadEscena(escenarioSeleccionado);
	}

    /// <summary>
    /// Additive LoadScene finishes on the next frame, so the TerrainType search that follows finds
    /// only terrains loaded earlier, and those are unloaded by their idAsociado.
    /// </summary>
    public void SpawnearNuevoEscenario(){
        LoadEscena(modoCambioTerreno);

        TerrainType[] terrainsLoaded = Resources.FindObjectsOfTypeAll<TerrainType>();

        foreach (TerrainType terrain in terrainsLoaded)
        {
            UnloadEscena(terrain.idAsociado);
        }

        // Cycles 0, 1, 2, 3, 0; the first call loads scene 0 whatever escenarioSeleccionado was.
        modoCambioTerreno++;
        if (modoCambioTerreno == 4){
            modoCambioTerreno = 0;
        }
    }

    public void LoadEscena(int escena)
    {
        // Values outside 0–3 load nothing.
        switch (escena)
        {
            case 0:
                //Escena Desierto
                SceneManager.LoadScene("Desierto", LoadSceneMode.Additive);
                break;
            case 1:
                //Escena Bosque
                SceneManager.LoadScene("Forest", LoadSceneMode.Additive);
                break;
            case 2:
                //Escena Ciudad
                SceneManager.LoadScene("Ciudad", LoadSceneMode.Additive);
                break;
            case 3:
                //Escena Pozo
                SceneManager.LoadScene("Pozo", LoadSceneMode.Additive);
                break;
        }
    }


    public void UnloadEscena(int escena)
    {
        switch (escena)
        {
            case 0:
                //Escena Desierto
                SceneManager.UnloadSceneAsync("Desierto");
                break;
            case 1:
                //Escena Bosque
                SceneManager.UnloadSceneAsync("Forest");
                break;
            case 2:
                //Escena Ciudad
                SceneManager.UnloadSceneAsync("Ciudad");
                break;
            case 3:
                //Escena Pozo
                SceneManager.UnloadSceneAsync("Pozo");
                break;
        }
    }
}
