/*
 * Starts a new game by loading the "Game" scene, which replaces the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenManager : MonoBehaviour
{
    public void NuevaPartida()
    {
        SceneManager.LoadScene("Game");
    }
}
