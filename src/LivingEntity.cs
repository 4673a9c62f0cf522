using System;
using UnityEngine;

/// <summary>
/// Health, damage and death shared by the commander and the enemies. startingHealth is the maximum
/// health; health starts full in Awake.
/// </summary>
public class LivingEntity : MonoBehaviour, IDamageble
{
    public float startingHealth = 100;
    [HideInInspector]
    public float health;
    [HideInInspector]
    public bool isDead;
    [HideInInspector]
    public bool isInmune;
    [HideInInspector]
    public Material material;

    public event Action OnDamageTaken;
    public event Action OnDeath;

    private bool isShielded;

    protected virtual void Awake()
    {
        health = startingHealth;
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    public virtual void OnTakeDamage(float damage)
    {
        // Sin daño si ya esta muerto, inmune o con escudo
        if (isDead || isInmune || isShielded)
        {
            return;
        }
        health -= damage;
        if (OnDamageTaken != null)
        {
            OnDamageTaken();
        }
        if (health <= 0)
        {
            health = 0;
            Die();
        }
    }

    public virtual void OnTakeDamageWithoutAnimation(float damage)
    {
        OnTakeDamage(damage);
    }

    public virtual void Die()
    {
        isDead = true;
        if (OnDeath != null)
        {
            OnDeath();
        }
    }

    /// <summary>
    /// Back to life with full health, through AumentarVida so subclasses refresh their HUD.
    /// </summary>
    public virtual void Resucitar()
    {
        isDead = false;
        AumentarVida(startingHealth);
    }

    public virtual void AumentarVida(float vida)
    {
        health = Mathf.Min(health + vida, startingHealth);
    }

    public virtual void AumentarVidaMaxima(float vida)
    {
        startingHealth += vida;
        health += vida;
    }

    /// <summary>
    /// Sets the fields directly, without the virtual methods, so it is safe in Awake before a HUD
    /// exists.
    /// </summary>
    public void AumentarVidaMaximaYCurar(float vida)
    {
        startingHealth += vida;
        health = startingHealth;
    }

    public void DisminuirVidaMaxima(float vida)
    {
        startingHealth -= vida;
        health = Mathf.Min(health, startingHealth);
    }

    public void SetInmune(bool inmune)
    {
        isInmune = inmune;
    }

    public void SetShield(bool shield)
    {
        isShielded = shield;
    }
}
