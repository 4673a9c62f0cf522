using UnityEngine;

/// <summary>
/// The commander's gun: while shoot is on it fires its projectile from the "GunMuzzle" child every
/// msBetweenShoots ms. The shot perks and the heavy ultimate change what each shot fires.
/// </summary>
public class Gun : MonoBehaviour
{
    public Projectile projectile;
    public int damage = 10;
    public float msBetweenShoots = 500;
    public float muzzleVelocity = 5;

    [HideInInspector]
    public float initialmsBetweenShoots;
    [HideInInspector]
    public bool shoot;
    [HideInInspector]
    public bool heavyUltimate;

    //Apertura en grados del triple disparo y del ultimate del Heavy
    private const float spreadAngle = 15;

    private Transform muzzle;
    private MissionController missionController;
    private float nextShotTime;

    private void Start()
    {
        // Every Awake has run, so the character's shot speed is already applied here.
        initialmsBetweenShoots = msBetweenShoots;
        missionController = FindObjectOfType<MissionController>();
        // Found by its tag, as the cards that shoot from it find it.
        muzzle = GameObject.FindGameObjectWithTag("GunMuzzle").transform;
    }

    private void Update()
    {
        if (shoot && Time.timeSinceLevelLoad >= nextShotTime)
        {
            Disparar();
            CalcularSiguienteDisparo();
        }
    }

    /// <summary>
    /// The next shot comes msBetweenShoots from now, so a new rate counts at once.
    /// </summary>
    public void CalcularSiguienteDisparo()
    {
        nextShotTime = Time.timeSinceLevelLoad + msBetweenShoots / 1000;
    }

    private void Disparar()
    {
        Quaternion rotacion = muzzle.rotation;
        if (heavyUltimate)
        {
            // El ultimate del Heavy rocia las balas al azar dentro de la apertura
            rotacion *= Quaternion.Euler(0, Random.Range(-spreadAngle, spreadAngle), 0);
        }

        if (PerkController.PERK_TRIPLE_SHOT_ACTIVE)
        {
            //Tres balas en abanico
            CrearBala(muzzle.position, rotacion * Quaternion.Euler(0, -spreadAngle, 0));
            CrearBala(muzzle.position, rotacion);
            CrearBala(muzzle.position, rotacion * Quaternion.Euler(0, spreadAngle, 0));
        }
        else
        {
            CrearBala(muzzle.position, rotacion);
        }

        if (PerkController.PERK_MORE_BULLETS_ACTIVE)
        {
            //Una segunda bala al lado de la primera
            CrearBala(muzzle.position + muzzle.right * 0.2f, rotacion);
        }
    }

    private void CrearBala(Vector3 posicion, Quaternion rotacion)
    {
        Projectile bala = Instantiate(projectile, posicion, rotacion);
        // Las mejoras compradas (stats 3 y 4) se suman a lo que da el arma
        bala.setDamage(damage + DEngine.instance.BulletDamage);
        bala.setVelocity(muzzleVelocity + DEngine.instance.BuleetSpeedTravel);
        bala.missionController = missionController;
        if (PerkController.PERK_ONE_SHOT_ACTIVE)
        {
            bala.PonerModoOneShot();
        }
    }
}
