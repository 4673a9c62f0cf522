using System;
using UnityEngine;

/// <summary>
/// A pickup on the ground: when the commander touches it, it raises ActivatePowerUp and is gone.
/// With the attractor perk it drifts toward the commander.
/// </summary>
public class PowerUp : MonoBehaviour
{
    public PowerUpController.PowerUpType powerUpType;
    public float valor;
    public float velocidadAtraccion = 2;

    public event Action<PowerUp> ActivatePowerUp;

    private Transform player;

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    private void Update()
    {
        if (PerkController.PERK_POWER_UP_ATRACTOR_ACTIVE)
        {
            // Only x and z move, so the pickup keeps its height.
            Vector3 destino = new Vector3(player.position.x, transform.position.y, player.position.z);
            transform.position = Vector3.MoveTowards(transform.position, destino, velocidadAtraccion * Time.deltaTime);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (ActivatePowerUp != null)
            {
                ActivatePowerUp(this);
            }
            Destroy(gameObject);
        }
    }
}
