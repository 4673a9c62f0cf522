using UnityEngine;

/// <summary>
/// A portal on the ground: every enemy that walks in is swallowed (killed) and uses one use; with
/// none left the portal is gone.
/// </summary>
public class PortalManager : MonoBehaviour
{
    public int usosAntesDeDestruirse = 3;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy" && usosAntesDeDestruirse > 0)
        {
            other.GetComponent<LivingEntity>().Die();
            usosAntesDeDestruirse--;
            if (usosAntesDeDestruirse <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
