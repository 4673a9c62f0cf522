/*
 * Spawns a random cloud prefab near this object at a fixed interval, but only when the cloud-saved
 * NubesMostradas flag was true at Start. The first cloud comes 15 seconds after level load.
 */
using CloudOnce;
using UnityEngine;

public class CloudsControllers : MonoBehaviour
{
    public GameObject[] cloudsArray;
    public bool spawnearNubes;
    public float timeBetweenClouds = 40000;
    private float nextCloudSpawn;
    private CloudPrefs.CloudBool nubesMostradasC;

    private void Start()
    {
        nextCloudSpawn = Time.timeSinceLevelLoad + 15;
        nubesMostradasC = new CloudPrefs.CloudBool("NubesMostradas", PersistenceType.Highest, false);
        spawnearNubes = nubesMostradasC.Value;
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.timeSinceLevelLoad > nextCloudSpawn && spawnearNubes)
        {
            SpawnRandomCloud();
            // timeBetweenClouds is in milliseconds, so the default 40000 gives 40 seconds between
            // clouds.
            nextCloudSpawn = Time.timeSinceLevelLoad + (timeBetweenClouds / 1000);
        }
    }

    [ContextMenu("SpawnCloud")]
    private void SpawnRandomCloud()
    {
        int nube = Random.Range(0, cloudsArray.Length);
        // Integer Random.Range excludes its maximum, so the offsets fall in -7..9 on x and -7..3
        // on z.
        Vector3 position = this.transform.position + new Vector3(Random.Range(-7, 10), 0.2f, Random.Range(-7, 4));
        Instantiate(cloudsArray[nube],position,Quaternion.identity);
    }
}
