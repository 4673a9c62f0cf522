/*
 * A melee zombie that chases the player, attacks on a cooldown once within range, and drives its
 * animator from the agent's forward speed and an in-range flag. Unlike the mummy, its Attacking
 * state does not block updates. It keeps re-evaluating the range each frame.
 */
using UnityEngine;
using UnityEngine.AI;

public class ZombieEnemy : EnemyIA {
    

    /// <summary>
    /// Plays the damage animation, then the base override, which checks health again and runs the
    /// shared hit reaction too.
    /// </summary>
    public override void OnTakeDamage(float damage) {
        if (health > 0) {
            animator.Play("TakenDamage");
            base.OnTakeDamage(damage);
        }
    }

    public override void AnimarEstado() {
        base.AnimarEstado();
        // The forward part of the desired velocity. Its magnitude is never negative, so backing up
        // also reads as movement.
        float velocidad = Vector3.Project(navMeshAgent.desiredVelocity, transform.forward).magnitude;
        animator.SetFloat("Speed", velocidad);
        switch(currentEstado) {
            case Estado.Idle:
                animator.SetTrigger("Idle");
                break;
        }
    }

    protected  override void EnemyUpdate() {
        if(currentEstado != Estado.Death &&  currentEstado != Estado.TakenDamage) {
            if (target != null) {

                currentEstado = Estado.Running;
                float distance = Vector3.Distance(transform.position, target.position);
                // The range is 0.1 beyond the stopping distance, so a zombie that stops short is
                // still in range.
                if (distance <= (navMeshAgent.stoppingDistance + 0.1f) ) {
                    if (distance >= navMeshAgent.stoppingDistance / 1.6f) {
                        transform.LookAt(target);
                    }
                    currentEstado = Estado.Attacking;
                    if (Time.timeSinceLevelLoad > nextAttackTime) {
                        Attack();
                        // The cooldown is in milliseconds. For example, 2000 means the next attack
                        // waits 2 seconds of level time.
                        nextAttackTime = Time.timeSinceLevelLoad + (msBetweenAttacks / 1000);
                    }
                    // The animator bool is written only when the in-range state changes.
                    if (!isInAttackRange) {
                        isInAttackRange = true;
                        animator.SetBool("isInAttackRange", isInAttackRange);
                    }
                }
                else if (isInAttackRange) {
                    isInAttackRange = false;
                    animator.SetBool("isInAttackRange", isInAttackRange);
                }
            } else {
                currentEstado = Estado.Idle;
            }
        }
    }

    protected override void Attack() {
        StartCoroutine(AttackRoutine());
    }

    public override void Die() {
        animator.SetBool("Death",true);
        base.Die();
    }
    
    
}
