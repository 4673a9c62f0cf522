/*
 * When a trigger touches an object tagged Enemy, spawns the optional hit effect at this object and
 * applies damageDone plus perLevel through IDamageble without the hurt animation.
 */
using UnityEngine;

public class ColliderDamage : MonoBehaviour
{
    public float damageDone = 1f;
    public GameObject hitFX;
    [HideInInspector]
    public float perLevel;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            if(hitFX != null)
            {
                Instantiate(hitFX, transform.position, transform.rotation);
            }
            var enemy = other.GetComponent<IDamageble>();
            if (enemy != null)
            {
                enemy.OnTakeDamageWithoutAnimation(damageDone + perLevel);
            }
        }
    }
}
