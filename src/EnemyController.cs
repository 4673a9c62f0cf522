/*
 * Spawns zombies, mummies and giant zombies around this object's position on a timer, keeps the
 * live ones in enemyList and handles their deaths. Update calls SpawnEnemy whenever nextTimeSpawn
 * passes, and on a separate clock it adds spawn experience. Spawns, kills and that clock all feed
 * AumentarSpawnNivel, and each spawn level shortens the spawn interval; level 10 unlocks mummies
 * and level 15 giant zombies. Each spawned enemy's OnEnemyDeath is wired to EnemyKilled, which
 * reports the kill to the controllers found in Awake and drops the enemy from enemyList. Health,
 * damage and speed are scaled at spawn by how long the level has run, and
 * GameModeController.modoSeleccionado changes timing and counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour
{   
    public GameObject[] enemyArray;
    public GameObject[] zombieModelsArray;
    public AudioRandom zombieSpawner;
    public Transform playerTransform;
    public AudioRandom zombieDeath;
    /// <summary>
    /// Threshold on a 0–99 roll: a giant zombie spawns when the roll is at or above this value, so
    /// 90 gives about a 10% chance once giant zombies are allowed.
    /// </summary>
    public float giantZombiePorcentaje;
    /// <summary>
    /// Base interval in milliseconds; each spawn level takes 20 ms off it, e.g. level 30 gives 2000
    /// - 600 = 1400 ms.
    /// </summary>
    public float msBetweenSpawns = 2000f;
    /// <summary>
    /// Time.timeSinceLevelLoad, in seconds, after which Update spawns the next enemy.
    /// </summary>
    private float nextTimeSpawn;
    /// <summary>
    /// Time.timeSinceLevelLoad after which Update grants the timed 30 spawn experience.
    /// </summary>
    private float nextLevelUpSapwn;
    /// <summary>
    /// Gate checked by SpawnEnemy; GameController clears it on player death and sets it again on
    /// revive.
    /// </summary>
    [HideInInspector]
    public bool spawnEnemys = true;
    /// <summary>
    /// Enemies spawned here and not yet taken out by RemoveEnemy; the lookup methods and
    /// MatarTodosLosEnemigos work from it.
    /// </summary>
    private List<GameObject> enemyList;

    private GameController gameController;
    private PowerUpController powerUpController;
    private SpecialSkillController specialSkillController;
    private MissionController missionController;
    private ComboController comboController;
    private ScoreController scoreController;
    private LogrosController logroController;

    /// <summary>
    /// Mummy threshold on the same 0–99 roll, only reached when the giant zombie check did not
    /// pass.
    /// </summary>
    public float momiaPorcentaje;

    /// <summary>
    /// These flags allow mummies and giant zombies at all; Awake loads them from cloud preferences
    /// that default to false.
    /// </summary>
    [HideInInspector]
    public bool spawnMummy;
    [HideInInspector]
    public bool spawnGiantZombie;

    /// <summary>
    /// Cumulative spawn experience; it is never reset on level-up, so it is compared against the
    /// growing spawnExpForLevelUp.
    /// </summary>
    private int spawnExp;
    private int spawnExpForLevelUp;
    private int spawnLevel;

    private CloudOnce.CloudPrefs.CloudBool momiasMostradasC;
    private CloudOnce.CloudPrefs.CloudBool giantZombieMostradoC;



    void Awake(){


        enemyList = new List<GameObject>();
        gameController = FindObjectOfType<GameController>();

        powerUpController = FindObjectOfType<PowerUpController>();
        specialSkillController = FindObjectOfType<SpecialSkillController>();
        missionController = FindObjectOfType<MissionController>();
        comboController = FindObjectOfType<ComboController>();
        scoreController = FindObjectOfType<ScoreController>();
        logroController = FindObjectOfType<LogrosController>();


               
        momiasMostradasC = new CloudOnce.CloudPrefs.CloudBool("MomiasMostradas", CloudOnce.PersistenceType.Highest, false);
        giantZombieMostradoC = new CloudOnce.CloudPrefs.CloudBool("GiantZombieMostradas", CloudOnce.PersistenceType.Highest, false);

        spawnMummy = momiasMostradasC.Value;
        spawnGiantZombie = giantZombieMostradoC.Value;
        
    }

    // Use this for initialization
    void Start ()
    {
      
        spawnEnemys = true;
        
        spawnLevel = 0;
        spawnExp = 0;
        // At level 0 the threshold is 0, so the first experience gained, such as the 4 from the
        // first spawn, raises the level to 1.
        CalcularExpNivelSpawn();

        nextLevelUpSapwn = Time.timeSinceLevelLoad + 10;


        // spawnLevel is 0 here, so the first spawn waits the full msBetweenSpawns: 2 s by default,
        // 4 s in easy mode.
        float spawnTime = msBetweenSpawns- (spawnLevel * 20);
        if (spawnTime <= 0){
            spawnTime = 0;
        }        

        if (GameModeController.modoSeleccionado == GameModeController.MODO_EASY){
            spawnTime = spawnTime * 2;
        }        
        

        nextTimeSpawn = Time.timeSinceLevelLoad + (spawnTime /1000);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Time.timeSinceLevelLoad > nextTimeSpawn)
        {
            SpawnEnemy();

            // The 500 ms floor is applied before the perk and mode factors, so crazy mode can go
            // down to 250 ms.
            float spawnTime = msBetweenSpawns - (spawnLevel * 20);
            if (spawnTime <= 500)
            {
                spawnTime = 500;
            }
            
            // Example at level 30 with the perk in crazy mode: 1400 ms × 1.2 = 1680 ms, halved to
            // 840 ms.
            if (PerkController.PERK_LESS_ENEMIES_ACTIVE){
                spawnTime = spawnTime * 1.2f;
            }

            if (GameModeController.modoSeleccionado == GameModeController.MODO_CRAZY ){
                spawnTime = spawnTime / 2;
            }            
            if (GameModeController.modoSeleccionado == GameModeController.MODO_EASY){
                spawnTime = spawnTime * 2;
            }

            

         
            

            // Milliseconds are converted to seconds to match Time.timeSinceLevelLoad.
            nextTimeSpawn = Time.timeSinceLevelLoad + (spawnTime / 1000);
        }


        if (Time.timeSinceLevelLoad > nextLevelUpSapwn){

            // Timed experience comes every 10 s, 12 s with the fewer-enemies perk, and half that
            // in crazy mode (5 or 6 s).
            float time = 10;

            if (PerkController.PERK_LESS_ENEMIES_ACTIVE){
                time = 12;
            }	

            if (GameModeController.modoSeleccionado == GameModeController.MODO_CRAZY ){
                time = time / 2;
            }

			nextLevelUpSapwn = Time.timeSinceLevelLoad + time;

            AumentarSpawnNivel(30);
		}
    }

    /// <summary>
    /// Threshold is 20 per level up to level 15 and 40 per level above it: reaching level 16 needs
    /// more than 300 total spawn experience, level 17 more than 640.
    /// </summary>
    void CalcularExpNivelSpawn(){
        if (spawnLevel <= 15){
            spawnExpForLevelUp = spawnLevel * 20;
        }else{
            spawnExpForLevelUp = spawnLevel * 40;
        }
    }

    /// <summary>
    /// Handler for EnemyIA.OnEnemyDeath, subscribed in each spawn method; it grants player
    /// experience, rolls a power-up drop at the death spot, charges the special skill and updates
    /// kill counters before removing the enemy.
    /// </summary>
    void EnemyKilled(GameObject enemy){
        
        EnemyIA enemyIA = enemy.GetComponent<EnemyIA>();

        gameController.AumentarExperiencia(enemyIA.experienceOnDeath);
        powerUpController.PosibilidadDropearPowerUp(enemy.transform.position);
        specialSkillController.AumentarBarraHabilidadEspecial();

        missionController.enemigosMatados++;

        logroController.enemigosMuertos++;
        // tipoEnemigo 0, 1 and 2 match the enemyArray slots used by SpawnZombie, SpawnMommy and
        // SpawnGiantZombie; other values only count toward the overall totals above.
        switch (enemyIA.tipoEnemigo)
        {
            case 0:
                logroController.zombiesMuertos++;
                missionController.cantidadZombies++;
                break;
            case 1:
                logroController.momiasMuertas++;
                missionController.cantidadMomias++;
                break;
            case 2:
                logroController.giantZombiesMuertos++;
                missionController.cantidadGiantZombies++;
                break;
        }

        comboController.EnemigoMuerto();
        scoreController.EnemigoMuerto();

        RemoveEnemy(enemy);
        // Each kill adds 10 spawn experience, so killing faster raises the spawn level sooner.
        AumentarSpawnNivel(10);

        if (zombieDeath != null){
             zombieDeath.ChangeClipPlay();
        }
    }

    void RemoveEnemy(GameObject enemy){
        if (enemyList.Contains(enemy)){
            enemyList.Remove(enemy);
        }
    }


    [ContextMenu("Nuevo Enemigo")]
    void SpawnEnemy()
    {
        // Nothing spawns without a player to measure distance from, or while spawning is switched
        // off.
        if (playerTransform != null && spawnEnemys){

            bool found = false;
            Vector3 spawnPosition = new Vector3();
            // Offsets are whole numbers, x from -7 to 9 and z from -7 to 3 (integer Random.Range
            // excludes the upper bound), retried until the point is more than 4 units from the
            // player; in scenario 0 the exact point (-5, 0.2, -1) is also rejected.
            while(!found){
                 spawnPosition = transform.position + new Vector3(UnityEngine.Random.Range(-7, 10),0.2f, UnityEngine.Random.Range(-7, 4));
                if (Vector3.Distance(playerTransform.position, spawnPosition) > 4){
                    if (EscenarioController.escenarioSeleccionado != 0 || spawnPosition != new Vector3(-5,0.2f, -1)){
                        found = true;
                    }
                }
            }

            

            // One roll from 0 to 99 picks the type: giant zombie first when allowed at level 15 or
            // higher, then mummy at level 10 or higher, otherwise a zombie; double-zombie mode
            // spawns the chosen type twice at the same point.
            int randomMomiaGiantZombie = UnityEngine.Random.Range(0, 100);
            if (randomMomiaGiantZombie >= giantZombiePorcentaje && spawnLevel >= 15 && spawnGiantZombie){
                SpawnGiantZombie(spawnPosition);

                if (GameModeController.modoSeleccionado == GameModeController.MODO_DOBLE_ZOMMBI ){
                    SpawnGiantZombie(spawnPosition);
                }
            }else if (randomMomiaGiantZombie >= momiaPorcentaje && spawnLevel >= 10 && spawnMummy){
                SpawnMommy(spawnPosition);

                if (GameModeController.modoSeleccionado == GameModeController.MODO_DOBLE_ZOMMBI ){
                    SpawnMommy(spawnPosition);
                }
            }else{
                SpawnZombie(spawnPosition);

                if (GameModeController.modoSeleccionado == GameModeController.MODO_DOBLE_ZOMMBI ){
                    SpawnZombie(spawnPosition);
                }
            }

            // Rolls of 70–99 play the spawn sound, about 30% of spawns.
            int random = UnityEngine.Random.Range(0, 100);
            if (random >= 70){
                zombieSpawner.ChangeClipPlay();
            }

            // Each spawn adds 4 spawn experience.
            AumentarSpawnNivel(4);

        }
    }

    /// <summary>
    /// At most one level is gained per call, even when the total passes several thresholds.
    /// </summary>
    void AumentarSpawnNivel(int exp){
        spawnExp = spawnExp + exp;
        if (spawnExp > spawnExpForLevelUp ){
            SpawnLevelUp();
        }
    }

    void SpawnLevelUp(){
        spawnLevel++;
        CalcularExpNivelSpawn();
    }

     /// <summary>
     /// Editor test that spawns 501 zombies (i runs 0 to 500), each more than 2 units from the
     /// player, without adding spawn experience.
     /// </summary>
     [ContextMenu("Zombie spawn")]
    void SpawnZombieFailContextMenu()
    {
        for (int i = 0; i <= 500; i++){
            bool found = false;
            Vector3 spawnPosition = new Vector3();

            while(!found){
                   spawnPosition = transform.position + new Vector3(UnityEngine.Random.Range(-7, 10),0.2f, UnityEngine.Random.Range(-7, 4));
                if (Vector3.Distance(playerTransform.position, spawnPosition) > 2){
                    if (EscenarioController.escenarioSeleccionado != 0 || spawnPosition != new Vector3(-5,0.2f, -1)){
                        found = true;
                    }
                }
            }

            SpawnZombie(spawnPosition);
        }
    }

    /// <summary>
    /// Editor test for one mummy; unlike SpawnEnemy it skips the scenario 0 position check.
    /// </summary>
    [ContextMenu("Momia spawn")]
    void SpawnMommyFailContextMenu()
    {
        
        
        bool found = false;
        Vector3 spawnPosition = new Vector3();

        while (!found)
        {
             spawnPosition = transform.position + new Vector3(UnityEngine.Random.Range(-7, 10), 0.2f, UnityEngine.Random.Range(-7, 4));
            if (Vector3.Distance(playerTransform.position, spawnPosition) > 2)
            {
                found = true;
            }
        }

        SpawnMommy(spawnPosition);
        
    }

    /// <summary>
    /// Mummies get only the health scaling, not attack or speed.
    /// </summary>
    void SpawnMommy(Vector3 position){

        GameObject enemyObject = Instantiate(enemyArray[1], position, Quaternion.identity);
        EnemyIA enemy = enemyObject.GetComponent<EnemyIA>();
        enemy.StartPrefab();
        enemy.OnEnemyDeath += EnemyKilled;


        // Hard mode runs before AumentarVidaMaxima, so the time-based percentage applies to the
        // hard-mode health.
        if (GameModeController.modoSeleccionado == GameModeController.MODO_HARD){
            enemy.MakeEnemyHardMode();
        }

        AumentarVidaMaxima(enemy);

        enemyList.Add(enemyObject);
    }

    void SpawnGiantZombie(Vector3 position){

        GameObject enemyObject = Instantiate(enemyArray[2], position, Quaternion.identity);
        EnemyIA enemy = enemyObject.GetComponent<EnemyIA>();
        enemy.StartPrefab();
        enemy.OnEnemyDeath += EnemyKilled;

        if (GameModeController.modoSeleccionado == GameModeController.MODO_HARD){
            enemy.MakeEnemyHardMode();
        }

         AumentarVidaMaxima(enemy);
         AumentarAtaque(enemy);
         AumentarVelocidad(enemy);

        enemyList.Add(enemyObject);
    }

    public void  SpawnZombie(Vector3 position){

        GameObject enemyObject = Instantiate(enemyArray[0], position, Quaternion.identity);


        //SpawnZombieModel
        GameObject modelObject = Instantiate(zombieModelsArray[UnityEngine.Random.Range(0, zombieModelsArray.Length)], position, Quaternion.identity, enemyObject.transform);
        // A randomly chosen body model is parented under the zombie and shrunk to 0.42 scale.
        modelObject.transform.localScale = Vector3.one * 0.42f;

        
        //Enemigo
        EnemyIA enemy = enemyObject.GetComponent<EnemyIA>();
        enemy.StartPrefab();
        enemy.OnEnemyDeath += EnemyKilled;
        
        
        enemy.AssignMaterial();

        if (GameModeController.modoSeleccionado == GameModeController.MODO_HARD){
            enemy.MakeEnemyHardMode();
        }


        AumentarVidaMaxima(enemy);
        AumentarAtaque(enemy);
        AumentarVelocidad(enemy);

        enemyList.Add(enemyObject);
    }

    /// <summary>
    /// Adds a percentage of current health: 1% per 5 s after the first minute, plus another 1% per
    /// 5 s after the second. Example at 180 s: 120/5 + 60/5 = 36%, so 100 health gains 36.
    /// </summary>
    public void AumentarVidaMaxima(EnemyIA enemy){
        //Tiempo a favor partir de minuto 1
        if (Time.timeSinceLevelLoad > 60){
            float tiempo = Time.timeSinceLevelLoad - 60;
            tiempo = tiempo /5;

			//Tiempo a favor parti de minuto 2
			float tiempo2 = 0;
			if (Time.timeSinceLevelLoad > 120){
				tiempo2 = Time.timeSinceLevelLoad - 120;
				tiempo2 = tiempo2 /5;
			}

            float extraHp = (enemy.health * (tiempo + tiempo2)) / 100;
            enemy.AumentarVidaMaxima(extraHp);
        }


    }

    /// <summary>
    /// Damage grows 1% per second after 70 s, plus another 1% per second after 120 s. Example at
    /// 180 s: 110 + 60 = 170%, so damage 10 becomes 27.
    /// </summary>
    public void AumentarAtaque(EnemyIA enemy){
        if (Time.timeSinceLevelLoad > 70){
            float tiempo = Time.timeSinceLevelLoad - 70;

			//Tiempo a favor partir de minuto 2
			float tiempo2 = 0;
			if (Time.timeSinceLevelLoad > 120){
				tiempo2 = Time.timeSinceLevelLoad - 120;
			}

            
            float extraAttack = (enemy.damage * (tiempo + tiempo2)) / 100;
            enemy.damage = enemy.damage + extraAttack;
        }


    }

    /// <summary>
    /// Agent speed grows 1% per 11 s after the first 10 s. Example at 120 s: 110 / 11 = 10%, so
    /// speed 3.5 becomes 3.85.
    /// </summary>
    public void AumentarVelocidad(EnemyIA enemy){

         if (Time.timeSinceLevelLoad > 10)
         {
             float tiempo = Time.timeSinceLevelLoad - 10;
             tiempo = tiempo / 11;

             float extraSpeed = (enemy.navMeshAgent.speed * tiempo) / 100;
             enemy.navMeshAgent.speed = enemy.navMeshAgent.speed + extraSpeed;
         }
    }

    /// <summary>
    /// Iterates a copy of enemyList, so removals from the list while enemies die, such as through
    /// RemoveEnemy, do not disturb the loop; null entries are skipped.
    /// </summary>
    public void MatarTodosLosEnemigos(){
        
        GameObject[] copyArray = new GameObject[enemyList.Count];
        enemyList.CopyTo(copyArray, 0);
        foreach (GameObject enemy in copyArray)
        {
            if (enemy != null){
                LivingEntity enemyLiving = enemy.GetComponent<LivingEntity>();
                enemyLiving.Die();
            }
        }
    }

    /// <summary>
    /// Linear scan for the nearest enemy; with &lt;= a later enemy at the same distance wins,
    /// anything 999999 or more away is ignored, and an empty list gives null.
    /// </summary>
    public EnemyIA FindCloseEnemyFrom(Vector3 from){
        float distance = 999999;
        GameObject enemyFounded = null;
        foreach (GameObject enemy in enemyList)
        {
            if (enemy != null){
            float distanceFounded = Vector3.Distance(from, enemy.transform.position);
                if (distanceFounded <= distance){
                    enemyFounded = enemy;
                    distance = distanceFounded;
                }
            }
        }

        if (enemyFounded != null){
            return enemyFounded.GetComponent<EnemyIA>();
        }else{
            return null;
        }

        
    }

    /// <summary>
    /// Returns a new array, so changes to it do not alter enemyList.
    /// </summary>
    public GameObject[] GetAllEnemies(){
        return enemyList.ToArray();
    }
    
    /// <summary>
    /// Same nearest search, but skips enemies within 0.1 units of the point and those whose
    /// LivingEntity is dead, and returns the GameObject.
    /// </summary>
    public GameObject FindCloseEnemyForBoomerangFrom(Vector3 from){
        float distance = 999999;
        GameObject enemyFounded = null;
        foreach (GameObject enemy in enemyList)
        {
            if (enemy != null){
                float distanceFounded = Vector3.Distance(from, enemy.transform.position);
                if (distanceFounded <= distance && distanceFounded >= 0.1f){

                    LivingEntity livingEntity = enemy.GetComponent<LivingEntity>();

                    if (!livingEntity.isDead){
                        enemyFounded = enemy;
                        distance = distanceFounded;
                    }
                }
            }
        }

        if (enemyFounded != null){
            return enemyFounded;
        }else{
            return null;
        }

        
    }

    

}
