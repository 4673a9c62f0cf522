/*
 * An enemy that runs at the player and then blows up. Once it is within the agent's stopping
 * distance it switches to Attacking, turns off its collisions and its agent, and flashes red
 * during a one-second fuse. It then spawns an explosion, damages the player within
 * explosionDistance and destroys itself. Its walk and run animations follow currentEstado.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class MomyEnemy : EnemyIA {

    

    public GameObject explosionEffectPrefab;
    

    public float explosionDistance;

    /// <summary>
    /// Both bools are cleared each frame, so at most one is true and Idle, Attacking and Death show
    /// neither.
    /// </summary>
    public override void AnimarEstado() {
        animator.SetBool("isWalk", false);
        animator.SetBool("isRun", false);
        switch (currentEstado) {
            case Estado.Idle:
                break;
            case Estado.Walking:
                animator.SetBool("isWalk", true);
                break;
            case Estado.Running:
                animator.SetBool("isRun", true);
                break;
            case Estado.Attacking:
                break;
            case Estado.Death:
                break;
        }
    }

    protected override void EnemyUpdate() {
        // Attacking is excluded here, so once the fuse starts this logic never runs again for this
        // enemy.
        if (currentEstado != Estado.Death && currentEstado != Estado.TakenDamage && currentEstado != Estado.Attacking) {
            if (target != null) {

                currentEstado = Estado.Running;
                float distance = Vector3.Distance(transform.position, target.position);
                if (distance <= navMeshAgent.stoppingDistance) {
                    // The enemy turns toward the target only in the outer part of the range. For
                    // example, with stoppingDistance 1.6 it turns between 1 and 1.6 units.
                    if (distance >= navMeshAgent.stoppingDistance/1.6f) {
                        transform.LookAt(target);
                    }
                    currentEstado = Estado.Attacking;
                    Attack();
                }

            } else {
                currentEstado = Estado.Idle;
            }
        }
    }

    protected override void Attack() {
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.detectCollisions = false;
        navMeshAgent.enabled = false;
        StartCoroutine(AttackRoutineExplosion());
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so this picks one of the two death
    /// animations with equal odds.
    /// </summary>
    public override void Die() {
        int randomDeath = Random.Range(0, 2);
        switch (randomDeath) {
            case 0:
                animator.SetBool("isDeath", true);
                break;
            case 1:
                animator.SetBool("isDeath2", true);
                break;
        }
        base.Die();

    }


    /// <summary>
    /// PingPong of fuseTimer*4 over one second runs the colour from normal to red and back twice.
    /// The damage check uses the flattened target position.
    /// </summary>
    IEnumerator AttackRoutineExplosion() {
        Color initialColour = skinMaterial.color;
        Color flashColour = Color.red;
        float fuseTimer = 0;
        float flashSpeed = 4;
        float fuseDuration = 1;
        while (fuseTimer < fuseDuration) {
            skinMaterial.color = Color.Lerp(initialColour, flashColour, Mathf.PingPong(fuseTimer * flashSpeed, 1));
            fuseTimer += Time.deltaTime;
            yield return null;
        }

        Instantiate(explosionEffectPrefab, transform.position, explosionEffectPrefab.transform.rotation);
        float distance = Vector3.Distance(transform.position, target.position);
        if (distance <= explosionDistance) {
            playerEntity.OnTakeDamage(damage);
        }

        // This removes the enemy without calling Die, so OnEnemyDeath is not raised for an
        // explosion.
        DestroyObject(gameObject);

    }
}
