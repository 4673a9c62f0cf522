using TMPro;
using UnityEngine;

/// <summary>
/// The end-of-run panel. GameController calls Acabarjuego once ScoreController has worked out the
/// score and the money and MissionController has counted the run; this only shows the results.
/// </summary>
public class EndGamePanel : MonoBehaviour
{
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI dineroText;
    // Shown only when a selected mission was completed in this run.
    public GameObject misionCompletadaObject;

    public void Acabarjuego()
    {
        ScoreController scoreController = FindObjectOfType<ScoreController>();
        MissionController missionController = FindObjectOfType<MissionController>();
        scoreText.text = scoreController.totalScore.ToString();
        dineroText.text = scoreController.totalDinero.ToString();
        misionCompletadaObject.SetActive(missionController.misionTerminada);
        gameObject.SetActive(true);
    }
}
