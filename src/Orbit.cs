using UnityEngine;

/// <summary>
/// One orb circling the player (its parent holder sits on the player) that hits the enemies it
/// touches, for msActive ms.
/// </summary>
public class Orbit : MonoBehaviour
{
    public float damage = 5;
    [HideInInspector]
    public int damagePerLevel;
    //Grados por segundo
    public float velocidadGiro = 180;
    public float msActive = 8000;

    private void Start()
    {
        Destroy(gameObject, msActive / 1000);
    }

    private void Update()
    {
        // Turning the local offset around the vertical axis keeps the orb on its circle.
        transform.localPosition = Quaternion.Euler(0, velocidadGiro * Time.deltaTime, 0) * transform.localPosition;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            IDamageble enemigo = other.GetComponent<IDamageble>();
            if (enemigo != null)
            {
                enemigo.OnTakeDamage(damage + damagePerLevel);
            }
        }
    }
}
