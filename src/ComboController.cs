using TMPro;
using UnityEngine;

/// <summary>
/// Counts kills made within msMaxTimeBetweenKills of each other and reports each finished combo.
/// </summary>
public class ComboController : MonoBehaviour
{
    public float msMaxTimeBetweenKills;
    public TextMeshProUGUI texto;
    [HideInInspector]
    public int maxCombo;

    private int currentCombo;
    private float lastTimeCombo;
    private ScoreController scoreController;
    private MissionController missionController;

    // Start is called before the first frame update
    void Start()
    {
        scoreController = FindObjectOfType<ScoreController>();
        missionController = FindObjectOfType<MissionController>();
    }

    // Update is called once per frame
    void Update()
    {
        // A combo in progress ends once its deadline passes; with none in progress nothing is counted.
        if (currentCombo > 0 && Time.timeSinceLevelLoad > lastTimeCombo)
        {
            PerderCombo();
        }
    }

    private void PerderCombo()
    {
        if(currentCombo > maxCombo)
        {
            maxCombo = currentCombo;
            missionController.maxCombo = maxCombo;
        }
        missionController.cantidadCombos += 1;
        scoreController.ComboFinalizado(currentCombo);
        currentCombo = 0;
        texto.text = "X" + currentCombo;
    }

    public void EnemigoMuerto()
    {
        currentCombo++;
        // Each kill pushes the deadline forward. For example, 1500 ms gives 1.5 s to make the next
        // kill.
        lastTimeCombo = Time.timeSinceLevelLoad + (msMaxTimeBetweenKills / 1000);
        texto.text = "X" + currentCombo;
    }
}
