/*
 * Grows a sphere trigger from startRadious to maxRadious by speed each frame, then disables it.
 * Meanwhile it acts on each enemy it touches according to tipo: damage with animation, damage
 * without animation plus an effect, or a slow. Slowed enemies are kept in a list, so leaving the
 * sphere or destroying this object gives back the same slow plus perLevel amount. OnEnable
 * restarts the growth, so the object can be activated again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColliderScale : MonoBehaviour
{
    public float startRadious = 0.4f;
    public float maxRadious = 2.4f;
    public float speed;
    public float damageDone = 1f;
    //Solo si es de tipo Slow
    public float slow = 0.5f;
    //Lo rellena cartas n4
    [HideInInspector]
    public float perLevel;

    public Type tipo;
    public GameObject damageFX;

    private SphereCollider sphereCollider;
    private bool escalar;
    //Solo si es de tipo Slow
    private List<ISlowable> enemiesSlowed;

    /// <summary>
    /// Chooses the branch taken in OnTriggerEnter and OnTriggerExit; only Slow uses enemiesSlowed.
    /// </summary>
    public enum Type
    {
        HitAnimation,Hit,Slow
    }

    private void Awake()
    {
        sphereCollider = GetComponent<SphereCollider>();
    }

    private void OnEnable()
    {
        //Solo si es de tipo Slow
        enemiesSlowed = new List<ISlowable>();
        sphereCollider.enabled = true;
        sphereCollider.radius = startRadious;
        escalar = true;
    }

    private void Update()
    {
        if (escalar)
        {
            // Growth is per frame, not scaled by Time.deltaTime: with the default radii and speed
            // 0.1, the radius goes from 0.4 to 2.4 in 20 frames.
            sphereCollider.radius += speed;

            if(sphereCollider.radius >= maxRadious)
            {
                escalar = false;
                // Disabling the collider at full size ends the effect, so no further enemies are
                // hit or slowed.
                sphereCollider.enabled = false;
            }
        }
    }

    private void OnDestroy()
    {
        //Solo si es de tipo Slow
        //Cuando destruyan el gameObject
        //Deslowea a todos los enemigos
        foreach (var enemyToSpeedUp in enemiesSlowed)
        {
            // Restores speed only to enemies still in the list, that is, slowed and not yet
            // exited.
            enemyToSpeedUp.OnSpeedUp(slow + perLevel);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            var entityDamageble = other.GetComponent<IDamageble>();
            switch (tipo)
            {
                case Type.HitAnimation:       //Hace daño con animacion
                    if (entityDamageble != null)
                    {
                        entityDamageble.OnTakeDamage(damageDone + perLevel);
                    }
                    break;
                case Type.Hit:                //Hace daño sin Animacion
                    if(entityDamageble != null)
                    {
                        // Hit spawns damageFX at the enemy rather than at this object.
                        Instantiate(damageFX,other.transform.position,Quaternion.identity);
                        entityDamageble.OnTakeDamageWithoutAnimation(damageDone + perLevel);
                    }
                    break;
                case Type.Slow:               //Slowea a todos los enemigos
                    var entitySlowable = other.GetComponent<ISlowable>();
                    if (entitySlowable != null)
                    {
                        enemiesSlowed.Add(entitySlowable);
                        entitySlowable.OnSlow(slow + perLevel);
                    }
                    break;
            }
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "Enemy")
        {
            switch (tipo)
            {
                case Type.Slow:               //deslowea a todos los enemigos
                    var entitySlowable = collider.GetComponent<ISlowable>();
                    if (entitySlowable != null)
                    {
                        if (enemiesSlowed.Contains(entitySlowable))
                        {
                            // Removing the enemy here keeps OnDestroy from speeding it up a second
                            // time.
                            enemiesSlowed.Remove(entitySlowable);
                        }
                        // The speed-up runs even for an enemy that is not in the list.
                        entitySlowable.OnSpeedUp(slow + perLevel);
                    }
                    break;
            }
        }
    }
}
