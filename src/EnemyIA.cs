/*
 * Base behaviour for enemies that chase the player on a NavMesh. Start finds the player, flattens
 * the shared PlayerTarget to the enemy's height and starts a path refresh every half second. Each
 * frame Update runs the subclass's EnemyUpdate only while a live player exists and the enemy is
 * not held. In every other case it disables the agent and sets Idle, and it always calls
 * AnimarEstado afterwards. Taking damage, death, the delayed melee hit and the sinking corpse are
 * shared here through coroutines.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class EnemyIA : LivingEntity , ISlowable {

    public enum Estado { Idle,Walking, Running, Attacking, TakenDamage, Death}

    public int tipoEnemigo;
    public bool isGiantZombie;
    public event System.Action<GameObject> OnEnemyDeath;
    public Estado currentEstado;

    protected AudioSource audioHitted;

    protected Transform target;
    protected LivingEntity playerEntity;
    protected Animator animator;
    protected Material skinMaterial;
    [HideInInspector]
    public NavMeshAgent navMeshAgent;
    protected Collider enemyCollider;
    
    protected bool hasTarget;
    protected bool isInAttackRange;

    protected float nextAttackTime;

    public bool dontMove;

    public int experienceOnDeath = 10;
    public float damage = 1f;
    public float msBetweenAttacks = 2000f;
    public float dissapearSpeed = 0.05f;

    /// <summary>
    /// skinMaterial, animator and audioHitted are assigned only here. Code that uses them, such as
    /// GetHitted, the attack routines and the subclasses' AnimarEstado, needs this call first.
    /// </summary>
    public void StartPrefab() {
        skinMaterial = GetComponentInChildren<Renderer>().material;
        animator = GetComponentInChildren<Animator>();
        audioHitted = GetComponent<AudioSource>();
    }

    protected override void Awake() {
        base.Awake();
        navMeshAgent = GetComponent<NavMeshAgent>();
        enemyCollider = GetComponent<Collider>();

    }

    protected override void Start() {
        base.Start();
        currentEstado = Estado.Idle;
        dontMove = false;

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null) {
            hasTarget = true;
            playerEntity = player.GetComponent<LivingEntity>();
            // The target's y is replaced with this enemy's y, so later distance checks and paths
            // ignore height. This changes the shared PlayerTarget object.
            target = GameObject.FindGameObjectWithTag("PlayerTarget").transform;
            Vector3 newPositiion = new Vector3(target.position.x, transform.position.y, target.position.z);
            target.position = newPositiion;
            StartCoroutine(UpdatePath());
        }
    }

    protected override void Update() {
        base.Update();
        // With no player found at Start, once the player is dead, or while the enemy is held, the
        // agent is disabled and the enemy idles (until UnHold when held).
        if (hasTarget && !playerEntity.isDead && !dontMove) {
            EnemyUpdate();
        } else {
            navMeshAgent.enabled = false;
            currentEstado = Estado.Idle;
        }
        AnimarEstado();

    }

    public void AssignMaterial() {
        material = GetComponentsInChildren<Renderer>()[0].material;
    }

    public void UnHold() {
        dontMove = false;
        navMeshAgent.enabled = true;
    }

    protected virtual void EnemyUpdate() {

    }

    public virtual void AnimarEstado() {

    }

    protected virtual void Attack() {

    }

    /// <summary>
    /// Doubles damage, for example from 1 to 2, and passes startingHealth to the base class's
    /// health increase.
    /// </summary>
    public void MakeEnemyHardMode() {
        damage = damage * 2;
        AumentarVidaMaximaYCurar(startingHealth);
    }

    /// <summary>
    /// Subscribers are notified before isDead is set. Disabling the agent and the collider stops
    /// pathing and further hits while the body sinks.
    /// </summary>
    public override void Die() {
        if (OnEnemyDeath != null) {
            OnEnemyDeath(gameObject);
        }
        this.isDead = true;
        currentEstado = Estado.Death;
        navMeshAgent.enabled = false;
        enemyCollider.enabled = false;
        StartCoroutine(BodyDissapear());
    }

    /// <summary>
    /// The health check keeps a dead enemy from replaying the hit reaction.
    /// </summary>
    public override void OnTakeDamage(float damage) {
        if (health > 0) {
            GetHitted();
            base.OnTakeDamage(damage);
        }
        
    }
    /// <summary>
    /// Calls the base damage directly, so it skips GetHitted and also any subclass override of
    /// OnTakeDamage.
    /// </summary>
    public override void OnTakeDamageWithoutAnimation(float damage) {
        if (health > 0) {
            base.OnTakeDamage(damage);
        }
    }

    /// <summary>
    /// Stops the agent and plays the hit sound. Hitted restores Idle and the agent almost at once
    /// unless the enemy has died meanwhile.
    /// </summary>
    void GetHitted() {
        currentEstado = Estado.TakenDamage;
        StartCoroutine(Hitted());
        navMeshAgent.enabled = false;
        audioHitted.Play();
    }

    /// <summary>
    /// The damage check runs 0.45 s after the animation starts, so the player escapes the hit by
    /// moving beyond 1 unit, or 2 for a giant, by then.
    /// </summary>
    protected IEnumerator AttackRoutine() {
        animator.Play("Attack");
        yield return new WaitForSeconds(0.45f);
        float distanceToHit = 1f;
        if (isGiantZombie) { distanceToHit = 2f; }
        if (Vector3.Distance(playerEntity.transform.position, transform.position) < distanceToHit && !isDead) {
            playerEntity.OnTakeDamage(damage);
        }
    }

    IEnumerator Hitted() {
        yield return new WaitForSeconds(0.0005f);
        if(currentEstado != Estado.Death) {
            currentEstado = Estado.Idle;
            navMeshAgent.enabled = true;
        }
    }

    /// <summary>
    /// After 5 s the body sinks dissapearSpeed units per second until its y drops below -0.23. For
    /// example, at 0.05 starting from y 0 this takes about 4.6 s. The object is destroyed after
    /// that.
    /// </summary>
    IEnumerator BodyDissapear() {
        yield return new WaitForSeconds(5f);
        bool salirBucle = false;
        while (!salirBucle) {
            Vector3 newPositiion = transform.position;
            newPositiion.y = newPositiion.y - dissapearSpeed * Time.deltaTime;
            transform.position = newPositiion;
            if(transform.position.y < -0.23f) {
                salirBucle = true;
            }
            yield return null;
        }
        DestroyObject(gameObject);
    }

    /// <summary>
    /// Keeps retargeting every 0.5 s until target becomes null, and skips frames where the agent is
    /// disabled.
    /// </summary>
    IEnumerator UpdatePath() {
        float refreshRate = .5f;
        while (target != null) {
            if (navMeshAgent.enabled ) {
                navMeshAgent.SetDestination(target.position);
            }
            yield return new WaitForSeconds(refreshRate);
        }
    }

    /// <summary>
    /// Speed changes add to or subtract from the agent's current speed, so a slow followed by an
    /// equal speed-up restores it.
    /// </summary>
    public void OnSpeedUp(float speedAmount) {
        if(navMeshAgent != null) { 
            navMeshAgent.speed = navMeshAgent.speed + speedAmount;
        }
    }

    public void OnSlow(float slowAmount) {
        if (navMeshAgent != null) {
            navMeshAgent.speed = navMeshAgent.speed - slowAmount;
        }
    }

}
