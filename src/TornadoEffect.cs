using UnityEngine;

/// <summary>
/// A tornado that moves forward and hits the enemies it touches; each level adds damage.
/// </summary>
public class TornadoEffect : MonoBehaviour
{
    public float speed = 2;
    public float damage = 5;
    public float damagePerLevel = 2;
    public float msActive = 4000;

    private int level;

    private void Start()
    {
        Destroy(gameObject, msActive / 1000);
    }

    public void SetLevel(int level)
    {
        this.level = level;
    }

    private void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            IDamageble enemigo = other.GetComponent<IDamageble>();
            if (enemigo != null)
            {
                enemigo.OnTakeDamage(damage + damagePerLevel * level);
            }
        }
    }
}
