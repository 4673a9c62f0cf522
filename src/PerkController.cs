/*
 * Runs the per-run perk system. ApplyPerk takes a perk id, drops that perk from the pool of
 * unlocked perks, and then does one of three things: it sets a public static flag that other
 * classes read (ScoreController reads several), it applies an instant effect to the player, gun or
 * game, or it registers a timed perk through ActivatePerk. While any timed perk is registered and
 * the player is alive, Update checks absolute deadlines on Time.timeSinceLevelLoad each frame and
 * fires their effects. Get4RandomsPerks builds the next offer from the perks not yet picked. Awake
 * gathers the scene references and resets the static flags, which outlive a scene load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using CloudOnce;
using TMPro;

public class PerkController : MonoBehaviour {

    /// <summary>
    /// Static so any script can read them without a reference, e.g. ScoreController reads the gold
    /// and score perks and Update reads PERK_I_LIKE_BOMBS_ACTIVE. Because statics survive scene
    /// reloads, ReiniciarPerks clears them at each Awake.
    /// </summary>
    public static bool PERK_POWER_SPECIAL_ATTACK_ACTIVE = false;
    public static bool PERK_BLACK_MARKET_ACTIVE= false;
    public static bool PERK_BULLET_IMPROVE_ACTIVE= false;
    public static bool PERK_DIE_FOR_GOLD_ACTIVE= false;
    public static bool PERK_EVADE_ATTACK_ACTIVE= false;
    public static bool PERK_SPEED_SPECIAL_ATTACK_ACTIVE=false;
    public static bool PERK_I_LIKE_BOMBS_ACTIVE=false;
    public static bool PERK_LESS_DAMAGE_ACTIVE=false;
    public static bool PERK_LESS_ENEMIES_ACTIVE= false;
    public static bool PERK_DURATION_SPECIAL_ATTACK_ACTIVE= false;

    public static bool PERK_MORE_BULLETS_ACTIVE= false;
    public static bool PERK_MORE_CARDS_ACTIVE= false;
    public static bool PERK_BULLET_SPEED_ACTIVE= false;
    public static bool PERK_MORE_EXP_ACTIVE= false;
    public static bool PERK_CRITICAL_LOVE_ACTIVE= false;

    public static bool PERK_ONE_MORE_MIN_ACTIVE= false;
    public static bool PERK_ONE_SHOT_ACTIVE= false;

    public static bool PERK_POWER_UP_ATRACTOR_ACTIVE= false;
    public static bool PERK_WEAK_POINT_ACTIVE= false;
    public static bool PERK_SEMI_GOD_ACTIVE= false;
    public static bool PERK_SLOW_TIME_ACTIVE= false;
    public static bool PERK_TRIPLE_SHOT_ACTIVE= false;
    public static bool PERK_REVIVE_ACTIVE=false;
    public static bool PERK_TORNADO_ACTIVE= false;
    public static bool PERK_STATIC_ORB_ACTIVE= false;
    /// <summary>
    /// A counter rather than a flag: each application of perk 41 adds one, and ScoreController adds
    /// 500 gold per count, so two picks give 1000.
    /// </summary>
    public static int PERK_MORE_GOLD_ACTIVE = 0;
    /// <summary>
    /// Set by perks 7 and 26 and by the losing roll of perk 35, in each case before the player dies
    /// or is set up to die.
    /// </summary>
    public static bool NO_REVIVIR=false;



    [Header ("Sonidos")]
    public AudioClip upTime;
    public AudioClip mineSFX;
    public AudioClip bombSFX;
    public AudioClip tornadoFX;
    public AudioClip staticOrbFX;

    [Header("Prefabs")]
    public GameObject FxCommanderGameObject;
    public GameObject minePrefab;
    public GameObject minePlasmaPrefab;
    public GameObject minePoisonPrefab;
    public GameObject tornadoPrefab;
    public GameObject staticOrbPrefab;
    public GameObject explosionEffectPrefab;
    /// <summary>
    /// Experience granted every 3 seconds while perk 2 is registered.
    /// </summary>
    public int AutoExpAmount = 20;

    private ComandanteIA player;
    private Gun playerGun;
    private GameController gameController;
    private EnemyController enemyController;
    private PowerUpController powerUpController;
    /// <summary>
    /// True while idsPerksActives may hold entries. Update clears it once the list empties, so the
    /// per-frame loop stops running.
    /// </summary>
    private bool perkActive;

    /// <summary>
    /// Count from DataSingleton. Get4RandomsPerks compares it with the number of picks to tell when
    /// the pool is used up.
    /// </summary>
    private int perksDesbloqueados;
    /// <summary>
    /// Ids serviced every frame by Update. Only perk 1 is ever taken out again, after its 30 second
    /// boost ends.
    /// </summary>
    private List<int> idsPerksActives;
    /// <summary>
    /// Every picked id except 41, so Get4RandomsPerks never offers a perk twice.
    /// </summary>
    private List<int> idsPerksSelected;
    /// <summary>
    /// Working copy of the unlocked perks. ApplyPerk removes each picked perk from it.
    /// </summary>
    private List<Perk> perksDesbloqueadosList;
    private LivingEntity playerEntity;

    /// <summary>
    /// Each timer holds an absolute Time.timeSinceLevelLoad value at which the effect fires next.
    /// The ones ApplyPerk never sets start at 0, so their first effect fires on the first Update.
    /// </summary>
    private float nextTimeToStopPerk1;
    private float nextTimeToIncreaseExperience;
    private float nextTimeToSpawnMine;
    private float nextTimeToManExplosion;
    private float nexztTimeOneMinDie;
    private float nextTimeToSpawnPoisonMine;
    private float nextTimeToSpawnPlasmaMine;
    private float nextTimeRandomPowerUp;
    private float nextTimeToRegenerate;
    private float nextTimeSpawnTornado;
    private float nextTimeSpwanStaticOrb;
    private SkillsFX skillFX;
    // Use this for initialization
    void Awake() {
        // The scene must contain a ComandanteIA, because playerGun and playerEntity are read from
        // its components.
        skillFX = FindObjectOfType<SkillsFX>();
        idsPerksActives = new List<int>();
        idsPerksSelected = new List<int>();
        player = FindObjectOfType<ComandanteIA>();
        gameController = FindObjectOfType<GameController>();
        enemyController = FindObjectOfType<EnemyController>();
        powerUpController = FindObjectOfType<PowerUpController>();
        playerGun = player.GetComponent<Gun>();
        perksDesbloqueados = DataSingleton.Instance.CantidadPerksDesbloqueados();
        playerEntity = player.GetComponent<LivingEntity>();
        perksDesbloqueadosList = new List<Perk>();
        // Only unlocked perks can ever be offered or removed.
        foreach (Perk x in DataSingleton.Instance.perks)
        {
            if (x.desbloqueado)
            {
                perksDesbloqueadosList.Add(x);
            }
        }

        // Clears flags left over from an earlier run in the same session.
        ReiniciarPerks();

    }


    
    private void Update()
    {
        // Timers keep running while the player is dead. An overdue effect then fires once on the
        // next live frame and is rescheduled from that moment; missed intervals are not replayed.
        if (perkActive && !playerEntity.isDead)
        {
            // Ids are collected here and removed after the loop, because removing from
            // idsPerksActives inside the foreach would invalidate the enumerator.
            List<int> toRemove = new List<int>();
            foreach (var x in idsPerksActives)
            {
                switch (x)
                {
                    // Undoes exactly the boost from ApplyPerk case 1 after 30 seconds, e.g. speed
                    // 5 → 5.8 → 5. Doubling msBetweenShoots reverses the earlier halving.
                    case 1:
                        if (Time.timeSinceLevelLoad >= nextTimeToStopPerk1)
                        {
                            toRemove.Add(x);
                            player.speed -= 0.8f;
                            playerGun.damage -= 5;
                            playerGun.muzzleVelocity -= 5;
                            playerGun.msBetweenShoots = playerGun.msBetweenShoots * 2;
                        }
                        break;
                    case 2:
                        // Repeats every 3 seconds. The first grant comes 3 seconds after the pick.
                        if (Time.timeSinceLevelLoad >= nextTimeToIncreaseExperience)
                        {
                            gameController.AumentarExperiencia(AutoExpAmount);
                            nextTimeToIncreaseExperience = Time.timeSinceLevelLoad + 3;
                        }
                        break;
                    // The mine is placed at the player's x and z on the ground plane (y 0) and
                    // repeats every 20 seconds. ApplyPerk sets the timer to the current time, so
                    // the first mine drops at once.
                    case 13:
                        if (Time.timeSinceLevelLoad >= nextTimeToSpawnMine)
                        {
                            skillFX.PlayClip(mineSFX);
                            Vector3 minePosition = new Vector3(player.transform.position.x, 0, player.transform.position.z);
                            Instantiate(minePrefab, minePosition, player.transform.rotation);
                            nextTimeToSpawnMine = Time.timeSinceLevelLoad + 20;
                        }

                        break;
                    case 17:
                        if (Time.timeSinceLevelLoad >= nextTimeToManExplosion)
                        {
                            skillFX.PlayClip(bombSFX);
                            // Base radius 1.5, widened to 1.875 (1.5 × 1.25) when the bombs perk
                            // is held.
                            float radio = 1.5f;
                            if (PERK_I_LIKE_BOMBS_ACTIVE)
                            {
                                radio *= 1.25f;
                            }
                            Instantiate(explosionEffectPrefab, player.transform.position, explosionEffectPrefab.transform.rotation);
                            GameObject[] gos = enemyController.GetAllEnemies();
                            foreach (GameObject go in gos)
                            {
                                // Skips array entries whose enemy has already been destroyed.
                                if (go != null)
                                {
                                    float dist = Vector3.Distance(player.transform.position, go.transform.position);
                                    if (dist <= radio)
                                    {
                                        // Every enemy within the radius of the player takes 4
                                        // damage. The blast repeats every 30 seconds.
                                        go.GetComponent<LivingEntity>().OnTakeDamage(4);
                                    }
                                }
                            }
                            nextTimeToManExplosion = Time.timeSinceLevelLoad + 30;
                        }
                        break;
                    case 26:
                        // Kills the player 60 seconds after the pick unless the game has already
                        // used its revive. The id stays registered, so the check repeats every
                        // live frame.
                        if (Time.timeSinceLevelLoad >= nexztTimeOneMinDie && !gameController.alreadyRevived)
                        {
                            player.GetComponent<LivingEntity>().Die();
                        }
                        break;

                    // Same 20 second ground-level pattern as case 13, except the first mine drops
                    // at once because the timer starts at 0.
                    case 28:
                        if (Time.timeSinceLevelLoad >= nextTimeToSpawnPlasmaMine)
                        {
                            Vector3 plasmaMinePosition = new Vector3(player.transform.position.x, 0, player.transform.position.z);
                            Instantiate(minePlasmaPrefab, plasmaMinePosition, player.transform.rotation);
                            nextTimeToSpawnPlasmaMine = Time.timeSinceLevelLoad + 20;
                            skillFX.PlayClip(mineSFX);
                        }
                        break;
                    case 29:
                        if (Time.timeSinceLevelLoad >= nextTimeToSpawnPoisonMine)
                        {
                            Vector3 poisonMinePosition = new Vector3(player.transform.position.x, 0, player.transform.position.z);
                            Instantiate(minePoisonPrefab, poisonMinePosition, player.transform.rotation);
                            nextTimeToSpawnPoisonMine = Time.timeSinceLevelLoad + 20;
                            skillFX.PlayClip(mineSFX);
                        }
                        break;
                    // Drops a random power-up every 15 seconds. This call does not check
                    // PowerUpController.dropearPowerUps.
                    case 31:
                        if (Time.timeSinceLevelLoad >= nextTimeRandomPowerUp)
                        {
                            powerUpController.DropRandomPowerUpRandomPosition();
                            nextTimeRandomPowerUp = Time.timeSinceLevelLoad + 15f;
                        }
                        break;
                    // Heals 8 every 4 seconds.
                    case 33:
                        if (Time.timeSinceLevelLoad >= nextTimeToRegenerate)
                        {
                            playerEntity.AumentarVida(8f);
                            nextTimeToRegenerate = Time.timeSinceLevelLoad + 4;
                        }
                        break;
                    // Tornado and static orb (case 40) each spawn at the player's ground position
                    // every 20 seconds, the first one immediately.
                    case 39:
                        if (Time.timeSinceLevelLoad >= nextTimeSpawnTornado)
                        {
                            Vector3 tornadoPosition = new Vector3(player.transform.position.x, 0, player.transform.position.z);
                            Instantiate(tornadoPrefab, tornadoPosition, player.transform.rotation);
                            nextTimeSpawnTornado = Time.timeSinceLevelLoad + 20;
                            skillFX.PlayClip(tornadoFX);
                        }
                        break;
                    case 40:
                        if (Time.timeSinceLevelLoad >= nextTimeSpwanStaticOrb)
                        {
                            Vector3 staticOrbPosition = new Vector3(player.transform.position.x, 0, player.transform.position.z);
                            Instantiate(staticOrbPrefab, staticOrbPosition, player.transform.rotation);
                            nextTimeSpwanStaticOrb = Time.timeSinceLevelLoad + 20;
                            skillFX.PlayClip(staticOrbFX);
                        }
                        break;
                }
            }
            // Removes every occurrence of the ids whose effects ended this frame.
            idsPerksActives.RemoveAll(x => toRemove.Contains(x));
            if (idsPerksActives.Count <= 0)
            {
                perkActive = false;
            }
        }
    }

    /// <summary>
    /// Resets every static flag and the gold counter. It leaves Time.timeScale and the instance
    /// lists untouched.
    /// </summary>
    public void ReiniciarPerks()
    {
        NO_REVIVIR = false;
        PERK_POWER_SPECIAL_ATTACK_ACTIVE = false;
        PERK_BLACK_MARKET_ACTIVE = false;
        PERK_BULLET_IMPROVE_ACTIVE = false;
        PERK_DIE_FOR_GOLD_ACTIVE = false;
        PERK_EVADE_ATTACK_ACTIVE = false;
        PERK_SPEED_SPECIAL_ATTACK_ACTIVE = false;
        PERK_I_LIKE_BOMBS_ACTIVE = false;
        PERK_LESS_DAMAGE_ACTIVE = false;
        PERK_LESS_ENEMIES_ACTIVE = false;
        PERK_DURATION_SPECIAL_ATTACK_ACTIVE = false;

        PERK_MORE_BULLETS_ACTIVE = false;
        PERK_MORE_CARDS_ACTIVE = false;
        PERK_BULLET_SPEED_ACTIVE = false;
        PERK_MORE_EXP_ACTIVE = false;
        PERK_CRITICAL_LOVE_ACTIVE = false;

        PERK_ONE_MORE_MIN_ACTIVE = false;
        PERK_ONE_SHOT_ACTIVE = false;

        PERK_POWER_UP_ATRACTOR_ACTIVE = false;
        PERK_WEAK_POINT_ACTIVE = false;
        PERK_SEMI_GOD_ACTIVE = false;
        PERK_SLOW_TIME_ACTIVE = false;
        PERK_TRIPLE_SHOT_ACTIVE = false;
        PERK_REVIVE_ACTIVE = false;
        PERK_TORNADO_ACTIVE = false;
        PERK_STATIC_ORB_ACTIVE = false;
        PERK_MORE_GOLD_ACTIVE = 0;
    }


    /// <summary>
    /// Inspector context-menu entries that apply perk 39 or 40 directly.
    /// </summary>
    [ContextMenu("Aplicar perk")]
    public void ProbarPerk()
    {
        ApplyPerk(39);
    }

    [ContextMenu("Aplicar perk 2")]
    public void ProbarPerk2()
    {
        ApplyPerk(40);
    }


    /// <summary>
    /// Hides FxCommanderGameObject, updates the bookkeeping, applies the effect and then always
    /// calls acabarApplyPerk.
    /// </summary>
    public void ApplyPerk(int perkIndex)
    {
        FxCommanderGameObject.SetActive(false);
        // Id 41 is neither recorded as selected nor removed from the pool, so it can be applied
        // any number of times, and each time it stacks PERK_MORE_GOLD_ACTIVE.
        if (perkIndex != 41)
        {
            idsPerksSelected.Add(perkIndex);
            Perk perkAppliedd = null;
            foreach (Perk x in perksDesbloqueadosList)
            {
                if (x.idPerk == perkIndex)
                {
                    perkAppliedd = x;
                    break;
                }
            }
            // If the id is not in the list, perkAppliedd stays null and Remove removes nothing.
            perksDesbloqueadosList.Remove(perkAppliedd);
        }

        switch (perkIndex)
        {
            // A temporary boost that Update reverts 30 seconds later.
            case 1:
                ActivatePerk(perkIndex);
                player.speed += 0.8f;
                playerGun.damage += 5;
                playerGun.muzzleVelocity += 5;
                playerGun.msBetweenShoots = playerGun.msBetweenShoots / 2;
                nextTimeToStopPerk1 = Time.timeSinceLevelLoad + 30;
                break;
            case 2:
                ActivatePerk(perkIndex);
                nextTimeToIncreaseExperience = Time.timeSinceLevelLoad + 3;
                break;
            case 3:
                PERK_POWER_SPECIAL_ATTACK_ACTIVE = true;
                break;
            case 4:
                PERK_BLACK_MARKET_ACTIVE = true;
                break;
            case 5:
                PERK_BULLET_IMPROVE_ACTIVE = true;
                break;

            // Health drops to 1 before gameController.DeathPact is called.
            case 6:
                playerEntity.health = 1;
                gameController.DeathPact();
                break;

            case 7:
                // Both flags are set before Die so they are already in place when the death is
                // handled. ScoreController doubles the final gold when PERK_DIE_FOR_GOLD_ACTIVE is
                // set.
                NO_REVIVIR = true;
                PERK_DIE_FOR_GOLD_ACTIVE = true;
                playerEntity.Die();
                break;
            case 8:
                PERK_EVADE_ATTACK_ACTIVE = true;
                break;

            case 9:
                PERK_SPEED_SPECIAL_ATTACK_ACTIVE = true;
                break;
            case 10:
                // Heals half the starting health, e.g. 50 when startingHealth is 100.
                playerEntity.AumentarVida(playerEntity.startingHealth / 2);
                break;

            case 11:
                PERK_I_LIKE_BOMBS_ACTIVE = true;
                break;
            case 12:
                enemyController.MatarTodosLosEnemigos();
                break;
            case 13:
                ActivatePerk(perkIndex);
                // Setting the timer to now makes the first mine drop on the next Update. Case 17
                // does the same for the blast.
                nextTimeToSpawnMine = Time.timeSinceLevelLoad;
                break;
            case 14:
                PERK_LESS_DAMAGE_ACTIVE = true;
                break;
            case 15:
                PERK_LESS_ENEMIES_ACTIVE = true;
                break;
            case 16:
                PERK_DURATION_SPECIAL_ATTACK_ACTIVE = true;
                break;
            case 17:
                ActivatePerk(perkIndex);
                nextTimeToManExplosion = Time.timeSinceLevelLoad;
                break;


            case 18:
                PERK_MORE_BULLETS_ACTIVE = true;
                break;
            case 19:
                PERK_MORE_CARDS_ACTIVE = true;
                break;
            case 20:
                PERK_BULLET_SPEED_ACTIVE = true;
                break;
            case 21:
                PERK_MORE_EXP_ACTIVE = true;
                break;
            case 22:
                PERK_CRITICAL_LOVE_ACTIVE = true;
                break;
            case 23:
                // Raises maximum health by half the starting health.
                playerEntity.AumentarVidaMaxima(playerEntity.startingHealth / 2);
                break;

            case 24:
                gameController.PerkQuicklyPerk();
                break;
            case 25:
                player.speed += 0.4f;
                break;
            case 26:
                // While PERK_ONE_MORE_MIN_ACTIVE is set, ScoreController doubles every score gain.
                // Update then kills the player 60 seconds later.
                NO_REVIVIR = true;
                ActivatePerk(perkIndex);
                nexztTimeOneMinDie = Time.timeSinceLevelLoad + 60;
                PERK_ONE_MORE_MIN_ACTIVE = true;
                break;
            case 27:
                PERK_ONE_SHOT_ACTIVE = true;
                break;
            case 28:
                ActivatePerk(perkIndex);
                break;

            case 29:
                ActivatePerk(perkIndex);
                break;
            case 30:
                PERK_POWER_UP_ATRACTOR_ACTIVE = true;
                break;
            case 31:
                ActivatePerk(perkIndex);
                break;
            case 32:
                PERK_WEAK_POINT_ACTIVE = true;
                break;
            case 33:
                ActivatePerk(perkIndex);
                break;
            case 34:
                PERK_REVIVE_ACTIVE = true;
                break;
            case 35:
                // The integer Random.Range excludes its upper bound, so the roll is 0 to 5. Only a
                // 5 kills (1 in 6); any other roll restores the full starting health.
                int rouletteRoll = UnityEngine.Random.Range(0, 6);
                if (rouletteRoll == 5)
                {
                    NO_REVIVIR = true;
                    playerEntity.Die();
                }
                else
                {
                    playerEntity.AumentarVida(playerEntity.startingHealth);
                }
                break;
            case 36:
                PERK_SEMI_GOD_ACTIVE = true;
                break;
            case 37:
                PERK_SLOW_TIME_ACTIVE = true;
                // acabarApplyPerk also re-applies 0.8, so the slowdown holds after every later
                // pick.
                Time.timeScale = 0.8f;
                break;
            case 38:
                PERK_TRIPLE_SHOT_ACTIVE = true;
                break;
            case 39:
                ActivatePerk(perkIndex);
                PERK_TORNADO_ACTIVE = true;
                break;
            case 40:
                ActivatePerk(perkIndex);
                PERK_STATIC_ORB_ACTIVE = true;
                break;
            case 41:
                PERK_MORE_GOLD_ACTIVE++;
                break;
        }
        acabarApplyPerk();


    }

    /// <summary>
    /// Runs after each pick. It sets Time.timeScale to 1, or to 0.8 while the slow-time perk is
    /// held, plays the pick sound and notifies the GameController.
    /// </summary>
    public void acabarApplyPerk()
    {
        if (PERK_SLOW_TIME_ACTIVE)
        {
            Time.timeScale = 0.8f;
        }
        else
        {
            Time.timeScale = 1;
        }
        skillFX.PlayClip(upTime);
        gameController.PerkSeleccionado();
    }


    /// <summary>
    /// Registers an id for per-frame handling in Update and enables its loop.
    /// </summary>
    private void ActivatePerk(int idPerk)
    {
        perkActive = true;
        idsPerksActives.Add(idPerk);
    }

    /// <summary>
    /// Marks the first six unlocked perks as picked. The list must hold at least six entries, or
    /// the indexer throws.
    /// </summary>
    [ContextMenu("TestRanks")]
    public void ActivarPerks()
    {
        idsPerksSelected.Add(perksDesbloqueadosList[0].idPerk);
        idsPerksSelected.Add(perksDesbloqueadosList[1].idPerk);
        idsPerksSelected.Add(perksDesbloqueadosList[2].idPerk);
        idsPerksSelected.Add(perksDesbloqueadosList[3].idPerk);
        idsPerksSelected.Add(perksDesbloqueadosList[4].idPerk);
        idsPerksSelected.Add(perksDesbloqueadosList[5].idPerk);
    }

    /// <summary>
    /// Returns four slots, and unused ones stay null. While unpicked perks remain, it draws
    /// distinct random ones. When the offer would use up the pool, the next slot gets the special
    /// perk and drawing stops. With 10 unlocked and 8 picked, the draws reach 10 after two perks,
    /// so the result is [perk, perk, special, null].
    /// </summary>
    public Perk[] Get4RandomsPerks()
    {
        Perk[] perks = new Perk[4];

        List<int> idActual = new List<int>();
        int contador = 0;
        if (idsPerksSelected.Count < perksDesbloqueados)
        {
            while (contador <= 3)
            {
                int randomIndex = UnityEngine.Random.Range(0, perksDesbloqueadosList.Count);
                Perk possiblePerk = perksDesbloqueadosList[randomIndex];
                // Rejects a perk already in this offer or already picked.
                if (!idActual.Contains(possiblePerk.idPerk) && !idsPerksSelected.Contains(possiblePerk.idPerk))
                {
                    perks[contador] = possiblePerk;
                    contador++;
                    idActual.Add(possiblePerk.idPerk);
                    // Stops early once the picks plus this offer cover every unlocked perk.
                    if (idsPerksSelected.Count + idActual.Count >= perksDesbloqueados)
                    {
                        if (idActual.Count < 4)
                        {
                            perks[contador] = DataSingleton.Instance.specialPerk;
                        }
                        contador = 4;
                    }
                }
            }
        }
        else
        {
            // Once the pool is used up, only slot 0 is filled, with the special perk.
            perks[0] = DataSingleton.Instance.specialPerk;
        }
        return perks;
    }
}
