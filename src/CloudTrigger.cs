using UnityEngine;

/// <summary>
/// On the cloud prefab: counts each time the commander walks into the cloud (mission 4 and the
/// cloud achievement read the count).
/// </summary>
public class CloudTrigger : MonoBehaviour
{
    private MissionController missionController;

    private void Awake()
    {
        missionController = FindObjectOfType<MissionController>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            missionController.vecesEntradaANubes++;
        }
    }
}
