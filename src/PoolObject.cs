using UnityEngine;

/// <summary>
/// Pool of projectiles kept as children (tag "FirePoolObject"): an inactive child is reused,
/// otherwise a new one is made from the prefab.
/// </summary>
public class PoolObject : MonoBehaviour
{
    public GameObject prefab;

    public GameObject GetObject(Vector3 position, Quaternion rotation)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject hijo = transform.GetChild(i).gameObject;
            if (!hijo.activeSelf)
            {
                hijo.transform.position = position;
                hijo.transform.rotation = rotation;
                hijo.SetActive(true);
                return hijo;
            }
        }
        return Instantiate(prefab, position, rotation, transform);
    }

    public void ReturnObject(GameObject objeto)
    {
        objeto.SetActive(false);
    }
}
