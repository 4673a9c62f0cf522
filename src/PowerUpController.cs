/*
 * Spawns power-up prefabs and applies their effects on pickup. Each spawn path subscribes
 * ActivatePowerUp to the new instance's ActivatePowerUp event. The handler counts the pickup for
 * missions and score, then applies an effect chosen by the power-up's type. Only the speed effect
 * is timed, and Update reverts it. Kill drops pass a percentage roll and the cloud-stored
 * dropearPowerUps gate.
 */
using System;
using CloudOnce;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class PowerUpController : MonoBehaviour {
    public enum PowerUpType { health, extraCard, speed, SpecialSkill, Gold }

    public GameObject[] powerUps;
    public AudioSource powerUpPickedFX;

    private MissionController missionController;
    private ScoreController scoreController;
    private DeckController deckController;
    private SpecialSkillController specialSkillController;
    private LivingEntity playerEntity;
    private ComandanteIA comandanteIa;

    private float nextTimeToEndPowerUpSpeed;
    [HideInInspector]
    public bool dropearPowerUps;
    /// <summary>
    /// The cloud value defaults to false and is copied into dropearPowerUps in Awake. Until it is
    /// stored as true, DropearPowerUp spawns nothing.
    /// </summary>
    private CloudPrefs.CloudBool powerUpsMostrados;
    private bool powerUpSpeedActivado;
    /// <summary>
    /// Records the speed added by the current boost, so Update subtracts exactly that amount.
    /// </summary>
    private float speedARestar;

    /// <summary>
    /// A percentage out of 100. Awake adds DEngine.instance.PowerUpChance, so a bonus of 3 makes it
    /// 8.
    /// </summary>
    public float porcentajeDropPowerUp=5;
    
    public void Awake()
    {
        missionController = FindObjectOfType<MissionController>();
        scoreController = FindObjectOfType<ScoreController>();
        deckController = FindObjectOfType<DeckController>();
        specialSkillController = FindObjectOfType<SpecialSkillController>();
        porcentajeDropPowerUp += DEngine.instance.PowerUpChance;
        powerUpsMostrados = new CloudPrefs.CloudBool("PowerUpMostrados", PersistenceType.Highest, false);
        dropearPowerUps = powerUpsMostrados.Value;
    }

    void Start() {
        // The player is found by tag. If no object has the tag, the player references stay null.
        GameObject playerGo = GameObject.FindGameObjectWithTag("Player");
        if (playerGo != null) {
            playerEntity = playerGo.GetComponent<LivingEntity>();
            comandanteIa = playerGo.GetComponent<ComandanteIA>();

        }
    }
    void Update()
    {
        // Ends the speed boost once its deadline passes.
        if (Time.timeSinceLevelLoad >= nextTimeToEndPowerUpSpeed && powerUpSpeedActivado)
        {
            comandanteIa.speed -= speedARestar;
            powerUpSpeedActivado = false;
        }
    }

    [ContextMenu("RandomPowerUp")]
    public void TestDropRandomPowerUpRandomPosition() {
        Vector3 randomPositionVector= new Vector3();
        // Spawns nine copies (i = 0 to 8) of the first prefab.
        for (int i = 0; i <= 8; i++) {
            randomPositionVector = transform.position + new Vector3(UnityEngine.Random.Range(-7, 10), 0.2f, UnityEngine.Random.Range(-7, 4));
            GameObject newPowerUp = Instantiate(powerUps[0], randomPositionVector + Vector3.up * .15f, Quaternion.identity);
            PowerUp pU = newPowerUp.GetComponent<PowerUp>();
            pU.ActivatePowerUp += ActivatePowerUp;
        }
    }

    public void DropRandomPowerUpRandomPosition() {
        // The integer ranges exclude their upper bound, so x is offset by -7 to 9 and z by -7 to 3
        // from this controller's position. Each spawn is lifted 0.2 plus 0.15 above it.
        Vector3 randomPositionVector = transform.position + new Vector3(UnityEngine.Random.Range(-7,10), 0.2f, UnityEngine.Random.Range(-7, 4));
        GameObject newPowerUp = Instantiate(powerUps[UnityEngine.Random.Range(0, powerUps.Length)], randomPositionVector + Vector3.up * .15f, Quaternion.identity);
        PowerUp pU = newPowerUp.GetComponent<PowerUp>();
        pU.ActivatePowerUp += ActivatePowerUp;

    }

    public void PosibilidadDropearPowerUp(Vector3 position) {
        // Integer roll from 0 to 99. With a chance of 8, rolls 92 to 99 pass.
        int randomEleccion = UnityEngine.Random.Range(0, 100);
        // With 5%, rolls 95 to 99 pass: 5 of 100.
        if (randomEleccion >= 100-porcentajeDropPowerUp) {
            DropearPowerUp(position);

        }
    }

    public void DropearPowerUp(Vector3 position) {
        if (dropearPowerUps) {
            GameObject newPowerUp = Instantiate(powerUps[UnityEngine.Random.Range(0, powerUps.Length)], position + Vector3.up * .15f, Quaternion.identity);
            PowerUp pU = newPowerUp.GetComponent<PowerUp>();
            pU.ActivatePowerUp += ActivatePowerUp;
        }
        
    }

    private void ActivatePowerUp(PowerUp powerUp) {
        powerUpPickedFX.Play();
        // Every pickup is counted for missions and score before its effect is applied.
        missionController.powerUpsCogidos++;
        scoreController.PowerUpRecogido();
        switch (powerUp.powerUpType) {
            case PowerUpType.health:
                playerEntity.AumentarVida((int)powerUp.valor);
                break;
            case PowerUpType.extraCard:
                deckController.GetNewCard();
                break;
            case PowerUpType.speed:
                // A second speed pickup does not stack. It only moves the end to 5 seconds after
                // the latest pickup.
                if (!powerUpSpeedActivado)
                {
                    comandanteIa.speed += powerUp.valor;
                    speedARestar = powerUp.valor;
                }
                nextTimeToEndPowerUpSpeed = Time.timeSinceLevelLoad + 5;
                powerUpSpeedActivado = true;
                break;
            case PowerUpType.SpecialSkill:
                // Ten increments of the special skill bar.
                for (int i = 0; i < 10; i++)
                {
                    specialSkillController.AumentarBarraHabilidadEspecial();
                }
                break;
            case PowerUpType.Gold:
                // Each gold pickup becomes 100 gold when ScoreController pays out at game end.
                scoreController.goldPowerUpsRecogidos++;
                break;
        }
    }



}
