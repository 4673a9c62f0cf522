/*
 * Shows at most one mini-tutorial per scene start, chosen by how many games have been played, and
 * records in cloud-synced flags which tutorials have been seen. Start finds the spawner
 * controllers and loads the four flags. comprobacionVecesJugadas then enables the matching spawn
 * feature, pauses time and shows the panel. QuitarMiniTutorial resumes time and marks the flag
 * that mostrado points at, and JuegoAcabado raises the play count that gates later tutorials.
 */
using UnityEngine;
using CloudOnce;

public class MiniTutorialController : MonoBehaviour
{

    public GameObject tutorialGameObject;
    public GameObject powerUpGameObject;
    public GameObject momiaGameObject;
    public GameObject cloudGameObject;
    public GameObject giantZombieGameObject;

    /// <summary>
    /// Which tutorial is on screen (0 power-ups, 1 mummies, 2 clouds, 3 giant zombie);
    /// QuitarMiniTutorial uses it to set the right flag.
    /// </summary>
    int mostrado;

    PowerUpController powerUpController;
    EnemyController enemyController;
    CloudsControllers cloudsController;

    CloudPrefs.CloudBool powerUpsMostrados;
    CloudPrefs.CloudBool momiasMostradas;
    CloudPrefs.CloudBool nubesMostradas;
    CloudPrefs.CloudBool giantZombieMostrado;


    private void Start()
    {
        powerUpController = FindObjectOfType<PowerUpController>();
        cloudsController = FindObjectOfType<CloudsControllers>();
        enemyController = FindObjectOfType<EnemyController>();

        // Each flag defaults to false until saved; PersistenceType.Highest keeps the higher value
        // when copies differ.
        powerUpsMostrados = new CloudPrefs.CloudBool("PowerUpMostrados", PersistenceType.Highest, false);
        momiasMostradas = new CloudPrefs.CloudBool("MomiasMostradas", PersistenceType.Highest, false);
        nubesMostradas = new CloudPrefs.CloudBool("NubesMostradas", PersistenceType.Highest, false);
        giantZombieMostrado = new CloudPrefs.CloudBool("GiantZombieMostradas", PersistenceType.Highest, false);


        
        comprobacionVecesJugadas();
    }

    [ContextMenu("Saltar el minitutorial")]
    public void TestSaltarTutorial()
    {
        powerUpsMostrados.Value = true;
        momiasMostradas.Value = true;
        nubesMostradas.Value = true;
        giantZombieMostrado.Value = true;
    }

    void comprobacionVecesJugadas()
    {
        Debug.Log("vecesJugadas " + CloudVariables.vecesJugadas + "  1 " + powerUpsMostrados.Value + "  2 " + momiasMostradas.Value + "  3 " + nubesMostradas.Value + " 4 " + giantZombieMostrado.Value);
        // The else-if chain shows only the first unseen tutorial whose play threshold is met: with
        // vecesJugadas at 7 and power-ups unseen, the power-up tutorial shows and the mummy one
        // waits for a later start.
        if (CloudVariables.vecesJugadas >= 2 && !powerUpsMostrados.Value)
        {
            powerUpController.dropearPowerUps = true;
            mostrado = 0;
            MostrarMiniTutorial();
            this.powerUpGameObject.SetActive(true);
        }
        else if (CloudVariables.vecesJugadas >= 6 && !momiasMostradas.Value)
        {
            enemyController.spawnMummy = true;
            mostrado = 1;
            MostrarMiniTutorial();
            this.momiaGameObject.SetActive(true);
        }
        else if (CloudVariables.vecesJugadas >= 9 && !nubesMostradas.Value)
        {
            cloudsController.spawnearNubes = true;
            mostrado = 2;
            MostrarMiniTutorial();
            this.cloudGameObject.SetActive(true);
        }
        else if (CloudVariables.vecesJugadas >= 11 && !giantZombieMostrado.Value)
        {
            enemyController.spawnGiantZombie = true;
            mostrado = 3;
            MostrarMiniTutorial();
            this.giantZombieGameObject.SetActive(true);
        } else if (powerUpsMostrados.Value && momiasMostradas.Value && nubesMostradas.Value && giantZombieMostrado.Value )
        {
            Destroy(tutorialGameObject);
        }
            
    }


    public void MostrarMiniTutorial()
    {
        // A timeScale of 0 freezes time-scaled gameplay while the panel is up.
        Time.timeScale = 0;
        tutorialGameObject.SetActive(true);       
       
    }

    public void QuitarMiniTutorial()
    {
        // Restores normal time before recording the flag; with no tutorial shown, mostrado still
        // holds 0 and marks power-ups as seen.
        Time.timeScale = 1;
        tutorialGameObject.SetActive(false);
        switch (mostrado)
        {
            case 0:
                powerUpsMostrados.Value = true;
                break;
            case 1:
                momiasMostradas.Value = true;
                break;
            case 2:
                nubesMostradas.Value = true;
                break;
            case 3:
                giantZombieMostrado.Value = true;
                break;
        }
    }

    [ContextMenu("Aumentar juego")]
    public void JuegoAcabado()
    {
        Debug.Log("VecesJugada antes " + CloudVariables.vecesJugadas);
        // The new count only takes effect the next time Start runs comprobacionVecesJugadas.
        CloudVariables.vecesJugadas += 1;
        Debug.Log("VecesJugada despues " + CloudVariables.vecesJugadas);
    }


}
