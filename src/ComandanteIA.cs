/*
 * Drives the player character. On Awake it spawns the chosen character model as a child and adds
 * that model's base stats and the game-mode health changes. It then falls under gravity until it
 * reaches y 0, lands, and waits for the Movimiento animation state before turning on the gun and
 * the enemy controller. Each frame it faces its enemy target at its own height, or asks
 * EnemyController for the closest enemy, and moves by the virtual joystick inside a fixed
 * rectangle. Incoming damage passes through perk, mode and resistance modifiers before
 * LivingEntity applies it, and a coroutine swaps out targets that stray too far.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComandanteIA : LivingEntity, ISlowable
{
    public GameObject inmumeRevive;
    public GameObject inmuneLevelUp;

    public float speed = 5;
    public float turnSpeed = 5;

    public GameObject[] personajes;
    public AudioRandom gettingHurtAudioFX;
    public AudioRandom dieAudioFX;
    [HideInInspector]
    public EnemyIA enemyTarget;

    public GameObject bloodFX;
    public Transform bloodFXPoint;

    public GameObject groundFX;
    [HideInInspector]
    public bool animandoInicialmente = true;

    private MissionController missionController;
    protected EnemyController enemyController;
    protected VirtualJoystick joystick;
    protected Rigidbody commandanteRigidbody;
    private Animator animator;
    private GameController gameController;
    private Gun gun;
    private float damageResist;

    protected override void Awake()
    {
        base.Awake();
        damageResist = DEngine.instance.DamageResist;
        joystick = FindObjectOfType<VirtualJoystick>();
        commandanteRigidbody = GetComponent<Rigidbody>();
        gun = GetComponent<Gun>();
        int personajeSeleccionado = EncryptedPlayerPrefs.GetInt("SELECTPERSONAJE", 0);
        // The saved selection, 0 by default, indexes personajes, so it must lie within the array;
        // the model is parented without keeping its world position.
        Instantiate(personajes[personajeSeleccionado],transform,false);   
        animator = GetComponentInChildren<Animator>();
        // Takes the material of the second Renderer among the children, so the hierarchy needs at
        // least two renderers.
        material = GetComponentsInChildren<Renderer>()[1].material;
        animandoInicialmente = true;
        Character personaje = DataSingleton.Instance.RecuperarCharacter(personajeSeleccionado);

        //Sumamos los stats bases
        AumentarVidaMaximaYCurar(personaje.hpBase + DEngine.instance.HP);
        speed += DEngine.instance.Speed + personaje.speedBase;
        gun.damage += personaje.bulletDamageBase;
        // Subtracting shotSpeed shortens the interval between shots, which raises the fire rate.
        gun.msBetweenShoots -= personaje.shotSpeed;

        //Recibiendo mas daño
        if (GameModeController.modoSeleccionado == GameModeController.MODO_CRAZY)
        {
            // Each mode adjustment is a share of startingHealth: all of it here, a quarter added
            // below, and a half taken away for double experience.
            AumentarVidaMaximaYCurar(startingHealth);
        }
        //Recibiendo menos daño
        if (GameModeController.modoSeleccionado == GameModeController.MODO_NO_DEFENSE_SKILL)
        {
            AumentarVidaMaximaYCurar(startingHealth / 4);
        }
        //Perdida de vida por si mismo
        if (GameModeController.modoSeleccionado == GameModeController.MODO_DOBLE_EXP)
        {
            DisminuirVidaMaxima(startingHealth/2);
        }
    }

    protected override void Start()
    {
        base.Start();
        enemyController = FindObjectOfType<EnemyController>();
        gameController = FindObjectOfType<GameController>();
        missionController = FindObjectOfType<MissionController>();
        StartCoroutine(ComprobarDistanciaTarget());
    }

    protected override void Update()
    {
        if (animandoInicialmente)
        {
            // While the intro drop runs, reaching y 0 or below lands the character once, because
            // SueloAlcanzado clears animandoInicialmente.
            if(transform.position.y <= 0)
            {
                SueloAlcanzado();
            }
        }

        base.Update();
        if (!isDead)
        {
            if (enemyTarget != null && enemyTarget.currentEstado != EnemyIA.Estado.Death)
            {
                // Using the character's own y keeps LookAt from tilting it toward a target at
                // another height.
                Vector3 targetPosition = new Vector3(enemyTarget.transform.position.x,transform.position.y , enemyTarget.transform.position.z);
                transform.LookAt(targetPosition);
            }
            else
            {
                // With no target, or one in the Death state, the closest enemy to the character is
                // requested again this frame.
                enemyTarget = enemyController.FindCloseEnemyFrom(transform.position);
            }

            Vector3 moveVector = Vector3.zero;
            // Without a joystick the move vector stays zero, so Move only zeroes the velocities
            // and the animation blend.
            if (joystick != null)
            {
                moveVector.x = joystick.Horizontal();
                moveVector.z = joystick.Vertical();
            }
            Move(moveVector);
        }
    }

    public float AumentarSpeedPorcentaje(float porcentaje)
    {
        // For example, speed 5 and porcentaje 20 add 1. The added amount is returned so
        // DisminuirSpeed can later subtract it.
        float cantidad = (speed * porcentaje) / 100;
        AumentarSpeed(cantidad);
        return cantidad;
    }

    public void AumentarSpeed(float cantidad)
    {
        speed += cantidad;
    }

    public void DisminuirSpeed(float cantidad)
    {
        speed -= cantidad;
    }

   

    public override void Resucitar()
    {
        base.Resucitar();
        animator.SetTrigger("Revive");
        // Spawns the revive immunity object at the character and fires its power at once.
        GameObject inmune = Instantiate(inmumeRevive, transform.position, transform.localRotation);
        Inmune inmuneScript = inmune.GetComponent<Inmune>();
        inmuneScript.TriggerPower();
    }

    public void SubirDeNivelImmune()
    {
        GameObject inmune = Instantiate(inmuneLevelUp, transform.position, transform.localRotation);
        Inmune inmuneScript = inmune.GetComponent<Inmune>();
        inmuneScript.TriggerPower();
    }

    protected virtual void SueloAlcanzado()
    {
        // Snaps to the origin and turns gravity off, which is what lets Move work. Freezing Y and
        // rotation keeps physics from moving the character afterwards.
        transform.position = Vector3.zero;
        animator.SetTrigger("Ground");
        animandoInicialmente = false;
        commandanteRigidbody.useGravity = false;
        commandanteRigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
        groundFX.SetActive(true);
        StartCoroutine(ComprobarAnimacionInicial());
    }

    private void SmoothLook(Vector3 newDirection)
    {
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(newDirection), turnSpeed * Time.deltaTime);
    }

    protected virtual void Move(Vector3 moveVector)
    {
        if (!commandanteRigidbody.useGravity)
        {
            commandanteRigidbody.velocity = Vector3.zero;
            commandanteRigidbody.angularVelocity = Vector3.zero;
            AnimMove(moveVector);
            // The joystick axes are negated, so pushing right moves toward -x; the step is one
            // whole input vector before interpolation.
            Vector3 nextPosition = transform.position + new Vector3(-moveVector.x, 0, -moveVector.z);
            // The walked distance counts the full step each frame, not the distance actually moved
            // after Lerp or the bounds check.
            missionController.pasosRecorridos += Vector3.Distance(transform.position, nextPosition);
            // Lerp by speed*deltaTime covers a fraction of the step: speed 5 at 0.02 s covers 10%,
            // which is 0.1 units at full stick.
            Vector3 newPosition = Vector3.Lerp(transform.position, nextPosition, speed * Time.deltaTime);
            // A position outside this rectangle is rejected whole, so the character stops instead
            // of sliding along the edge.
            if(newPosition.x < 9.76f && newPosition.x > -7.27f && newPosition.z < 3.8f && newPosition.z > -7.82f)
            {
                transform.position = newPosition;
            }
        }
    }

    private void AnimMove(Vector3 moveVector)
    {
        // Local space makes VelX and VelY relative to where the character faces, which differs
        // from the move direction while it looks at a target.
        Vector3 localMove = transform.InverseTransformDirection(-moveVector);
        animator.SetFloat("VelX", localMove.x);
        animator.SetFloat("VelY", localMove.z);
    }

    [ContextMenu("Morir")]
    public override void Die()
    {
        base.Die();
        dieAudioFX.ChangeClipPlay();
        animator.SetTrigger("Death");
        if (DEngine.instance.vibrationActive)
        {
            Handheld.Vibrate();
        }
    }

    [ContextMenu("Recivir Dano")]
    public void RecibirDanoTest()
    {
        OnTakeDamage(1);
    }

    public override void OnTakeDamage(float damage)
    {
        if (PerkController.PERK_EVADE_ATTACK_ACTIVE)
        {
            // Integer Random.Range returns 0..100 here, and values 0..15 skip the hit: 16 of 101
            // outcomes.
            int porcentajeEvadir = Random.Range(0, 101);
            if(porcentajeEvadir <= 15)
            {
                return;
            }
        }

        // Evaded hits are not counted as injuries; every other hit is, including under the
        // semi-god perk.
        missionController.injuredTimes++;
        if (PerkController.PERK_SEMI_GOD_ACTIVE)
        {
            // Under semi-god, values 0..5 of 0..99 kill outright (6 in 100), and otherwise the hit
            // does no damage at all.
            int porcentajeMuerte = Random.Range(0, 100);
            if (porcentajeMuerte <= 5)
            {
                Die();
            }
        }
        else
        {
            //Último refugio
            if (GameModeController.modoSeleccionado == GameModeController.MODO_EASY)
            {
                // The modifiers stack in order. 20 damage in easy mode becomes 10, a damageResist
                // of 10 makes it 9, and the less-damage perk leaves 7.2.
                damage /= 2;
            }
            if(damageResist > 0)
            {
                damage -= (damage * damageResist) / 100;
            }
            if (PerkController.PERK_LESS_DAMAGE_ACTIVE)
            {
                damage *= 0.8f;
            }
            base.OnTakeDamage(damage);
            //No hay que crear gameObjects si estas isInmune
            //Si esta inmune ya has triggereado su powerfull
            if (!isInmune)
            {
                //No quieres sonido al morirte
                if (!isDead)
                {
                    gettingHurtAudioFX.ChangeClipPlay();
                }
                Instantiate(bloodFX, bloodFXPoint.position, transform.rotation);
            }
        }
    }

    public override void AumentarVida(float vida)
    {
        base.AumentarVida(vida);
        // Keeps the HP slider in step with health. gameController is found in Start, so this
        // depends on Start having run.
        gameController.ActualizarSliderHp();
    }

    public override void AumentarVidaMaxima(float vida)
    {
        base.AumentarVidaMaxima(vida);
        gameController.ActualizarMaxSliderHp();
    }

    //Speed up mechanich
    public void OnSpeedUp(float speedAmount)
    {
        // OnSlow and OnSpeedUp move speed by the same amount in opposite directions, so each slow
        // needs a matching speed-up to be undone.
        speed += speedAmount;
    }

    //Slow mechanich
    public void OnSlow(float slowAmount)
    {
        speed -= slowAmount;
    }

    protected virtual IEnumerator ComprobarAnimacionInicial()
    {
        bool salir = false;
        while (!salir)
        {
            var info = animator.GetCurrentAnimatorStateInfo(0);
            // Polls once per frame until the base layer has finished its transition into the
            // Movimiento state.
            if (!animator.IsInTransition(0) && info.IsName("Movimiento"))
            {
                salir = true;
            }
            yield return null;
        }
        //Cuando termine de hacer la animacion comienza a moverse y disparar
        gun.shoot = true;
        // Shooting and the enemy controller start only after the landing animation has finished.
        enemyController.enabled = true;
    }

    //Cada 3 segundos, si el enemigo que tiene de target esta a mas de 4.5 de distancia
    //busca otro enemigo
    private IEnumerator ComprobarDistanciaTarget()
    {
        while (!isDead)
        {
            // The wait comes first, so the check runs every 3 seconds; after death the loop ends
            // at its next test.
            yield return new WaitForSeconds(3);
            if (enemyTarget != null &&
                Vector3.Distance(transform.position, enemyTarget.transform.position) > 4.5f)
            {
                enemyTarget = enemyController.FindCloseEnemyFrom(transform.position);
            }
        }
    }
}
