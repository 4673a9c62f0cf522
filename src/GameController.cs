/*
 * Runs the player's progression and the end-of-game flow for a match. AumentarExperiencia raises a
 * target that Update fills the experience bar toward frame by frame; a full bar triggers LevelUp
 * and perk selection, and a slider mirrors the player's health. Player death stops enemy spawning
 * and shooting, then leads to a perk revive, a rewarded-ad revive offered through dialogRevive, or
 * AcabarJuego, which shows the end panel and may show an interstitial ad. Time.timeScale is shared
 * state: pause, revive and perk screens set it to 0 or 0.2, and ending the game sets it back to 1
 * so the delayed coroutines can run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using CloudOnce;

public class GameController : MonoBehaviour
{
    public Slider expSlider;
    public TextMeshProUGUI expText;
    public Slider hpSlider;
    public GameObject perkGroup;
    public GameObject pauseMenuObject;
    

    public GameObject endGamePanelController;
    private EndGamePanel endGamePanel;

    public GameObject FxGameObject;
    public AudioSource musicAS;
    public AudioClip deathMusic;

    public GameObject spawnObjectTest;

	public DialogRevive dialogRevive;
	public GameObject reviveDialog;

    private int totalExperience;
    private int currentLevel;

	/// <summary>
	/// Set by the first revive; a later death without the revive perk ends the game.
	/// </summary>
	[HideInInspector]
	public bool alreadyRevived;
    [HideInInspector]
	public bool juegoAcabado;

    private LivingEntity playerLivingEntity;
    private EnemyController enemyController;
	private ScoreController scoreController;
	private MissionController misssionController;
    private MiniTutorialController miniTutorialController;

    /// <summary>
    /// subirBarraExp turns on the per-frame fill, expAlcanzar is the value the bar fills toward (0
    /// means no fill pending), and expTicks is the amount added each frame.
    /// </summary>
    private bool subirBarraExp;
    private float expAlcanzar;
    private float expTicks;

    private PerkSelectManager perkSelectManager;
    private Gun gun;

    private ComandanteIA commandante;

    private AdsManager adsManager;
	private AnalitycsController analitysController;
    private bool selecionadoPerk;

    /// <summary>
    /// True while the revive panel or its ad is pending; it blocks level-ups from the bar in
    /// Update.
    /// </summary>
    private bool muertoALaEsperaAnuncio;

   



    private void Awake()
    {
        // The 30 fps cap sets how fast the frame-based experience bar fills.
        Application.targetFrameRate = 30;
		commandante = FindObjectOfType<ComandanteIA>();
        enemyController = GetComponent<EnemyController>();
        miniTutorialController = GetComponent<MiniTutorialController>();
        adsManager = GetComponent<AdsManager>();
        scoreController = GetComponent<ScoreController>();
        misssionController = GetComponent<MissionController>();

		analitysController = GetComponent<AnalitycsController>();

        // FindObjectsOfTypeAll also returns inactive objects, so the perk panel is found while
        // hidden.
        perkSelectManager = Resources.FindObjectsOfTypeAll<PerkSelectManager>()[0];
        endGamePanel = endGamePanelController.GetComponent <EndGamePanel>();

        // Starts the scene at normal speed whatever timeScale an earlier screen left.
        Time.timeScale = 1; 
    }

    // Use this for initialization
    void Start()
    {
        if (analitysController != null){
            analitysController.NuevaPartida();
        }

        currentLevel = 1;
        PonerNivelEnTexto();
        InicializarExpSlider();

        playerLivingEntity = FindObjectOfType<ComandanteIA>().GetComponent<LivingEntity>();
        playerLivingEntity.OnDamageTaken += ActualizarSliderHp;
        playerLivingEntity.OnDeath += OnPlayerDeath;

        hpSlider.minValue = 0;
        hpSlider.maxValue = playerLivingEntity.startingHealth;
        hpSlider.value = playerLivingEntity.health;

        gun = FindObjectOfType<Gun>();

		 alreadyRevived = false;
        muertoALaEsperaAnuncio = false;
		juegoAcabado = false;
        subirBarraExp = false;
        expAlcanzar = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
        if (Input.GetKeyUp(KeyCode.Escape) && pauseMenuObject != null){
            pauseMenuObject.SetActive(true);
            Pause();
        }

        
	

		////BARRA CARGAR EXP
        if (subirBarraExp){
            // The bar fills by expTicks every frame. Example: at 30 fps, 60 ticks take about 2 s
            // of play. A full bar waits for its level-up (blocked while the player is dead).
            if (expSlider.value < expSlider.maxValue){
                // The fill only advances below maxValue; a full bar waits here for LevelUp.
                expSlider.value += expTicks;
                misssionController.conseguirExp += expTicks;
            }

            if (expSlider.value >= expAlcanzar){                
                expSlider.value = expAlcanzar;
                subirBarraExp = false;
                expAlcanzar = 0;
            }

            if (expSlider.value >= expSlider.maxValue && !playerLivingEntity.isDead && !muertoALaEsperaAnuncio){
                LevelUp();
            }
        }
		
    }

    void OnApplicationPause(bool pause){
        if (pause && pauseMenuObject != null){
            pauseMenuObject.SetActive(true);
            Pause();
        }
    }

    /// <summary>
    /// Editor test: places 101 copies of spawnObjectTest at the PlayerTarget's x and z on the
    /// ground.
    /// </summary>
    [ContextMenu("SpawnObject")]
	public void SpawnearMucho(){
           
            Transform target = GameObject.FindGameObjectWithTag("PlayerTarget").transform;
			Vector3 position = new Vector3(target.position.x, 0, target.position.z);
                       
            for (int i =0; i <= 100; i++){
                Instantiate(spawnObjectTest, position, target.rotation); 
            }
	}


    void OnPlayerDeath(){


        enemyController.spawnEnemys = false;
        gun.shoot = false;

        // NO_REVIVIR ends the game at once; otherwise the revive perk is used up for a free revive
        // after 2 s, and without it the first death offers the revive panel and a later one ends
        // the game.
        if (!PerkController.NO_REVIVIR){ 
            if (PerkController.PERK_REVIVE_ACTIVE){
                StartCoroutine(RevivirPerk());
                PerkController.PERK_REVIVE_ACTIVE = false;
            }else{
                if (!alreadyRevived)
                {
                    muertoALaEsperaAnuncio = true;
                    StartCoroutine(ShowRevivePanelWithDelay());
                }else
                {
                    AcabarJuego();
                }
            }
        }else{
            AcabarJuego();
        }


       
    }

    /// <summary>
    /// Wraps the action in a handler that unsubscribes itself after one call; _action is declared
    /// first so the lambda can refer to itself.
    /// </summary>
    public void RegisterOnAdFinishedOk(Action action){
        Action _action = null;
        _action = () => {
            action();
            adsManager.OnAdFinishedOk -= _action;
        };
        adsManager.OnAdFinishedOk += _action;
    }

    public void RegisterOnAdFinishedKo(Action action){
        Action _action = null;
        _action = () => {
            action();
            adsManager.OnAdKo -= _action;
        };
        adsManager.OnAdKo += _action;
    }


    void ShowAd()
    {
        // Dialog handlers are detached so a later dialog does not call ShowAd or AcabarJuego
        // again.
        dialogRevive.OnActionOk -= ShowAd;
        dialogRevive.OnActionKo -= AcabarJuego;

       RegisterOnAdFinishedOk(Revivir);
       RegisterOnAdFinishedKo(AdKo);
        adsManager.ShowRewardedAd();
    }

    void AdKo()
    {
        Time.timeScale = 1;
        AcabarJuego();
    }


    /// <summary>
    /// Pause freezes time while reviveDialog shows; the player is resurrected, spawning and
    /// shooting resume, and the one-more-minute perk is cleared.
    /// </summary>
    void Revivir()
    {
        Pause();
        pauseMenuObject.SetActive(false);
		reviveDialog.SetActive(true);

		alreadyRevived = true;
        playerLivingEntity.Resucitar();
        enemyController.spawnEnemys = true;
        gun.shoot = true;

        muertoALaEsperaAnuncio = false;
        PerkController.PERK_ONE_MORE_MIN_ACTIVE =false;
    }

    void ShowEndPanel()
    {   
        scoreController.JuegoAcabado();
        miniTutorialController.JuegoAcabado();
        endGamePanel.Acabarjuego();

        Cloud.Storage.Save();
    }

    void CambiarMusica()
    {
        musicAS.GetComponent<FadeSound>().PonerClipConFadeOutFadeIn(deathMusic);
    }

    void AcabarJuego(){

        juegoAcabado = true;
		
		AnalitycsController.MuertoEnNivel(currentLevel);

        // WaitForSeconds uses scaled time, so timeScale must be above 0 for ShowEndPanelWithDelay
        // to finish.
        Time.timeScale = 1;
        dialogRevive.OnActionOk -= ShowAd;
        dialogRevive.OnActionKo -= AcabarJuego;
        StartCoroutine(ShowEndPanelWithDelay());

        CambiarMusica();

        ComprobarAnuncioNotRewarded();
	}

    void ComprobarAnuncioNotRewarded(){
        int veces =  EncryptedPlayerPrefs.GetInt("VecesNotRewareded", 0);
        
        bool primeraVez = EncryptedPlayerPrefs.GetBool("PrimeraVezNotRewareded", true);

        // The first non-rewarded ad comes once 9 game ends are counted, later ones from 6; because
        // veces is neither incremented nor reset when an ad shows, each following game end that
        // reaches here shows one.
        if ((veces >= 9 && primeraVez) || (veces >= 6 && !primeraVez)){
            EncryptedPlayerPrefs.SetBool("PrimeraVezNotRewareded", false);
            EncryptedPlayerPrefs.Save();
            adsManager.ShowNotRewarededAd();
        }else{           
            veces++;
            EncryptedPlayerPrefs.SetInt("VecesNotRewareded", veces);
            EncryptedPlayerPrefs.Save();
        }
    }
    
    public void ActualizarSliderHp()
    {
        hpSlider.value = playerLivingEntity.health;
    }
	
	public void ActualizarMaxSliderHp()
    {
        hpSlider.maxValue = playerLivingEntity.startingHealth;
    }

    void InicializarExpSlider()
    {
        expSlider.value = 1;
        expSlider.minValue = 1;
        // Level 1 needs 100 on the bar, level 2 needs 150, each level 50 more.
        expSlider.maxValue = 50 + (50 * currentLevel);
    }

    public void PerkQuicklyPerk(){
        // Lowers the current requirement to 50 + 35 per level, e.g. 120 at level 2; the next
        // InicializarExpSlider call goes back to the 50 + 50 formula.
        expSlider.maxValue = 50 + (35 * currentLevel);
    }

    public void PerkSeleccionado(){
        selecionadoPerk = false;
    }

    //PERKS
    public void DeathPact(){
        // Refreshes the health slider, then grants three level-ups spaced out by DeathPactLevelUp.
        ActualizarSliderHp();
       StartCoroutine( DeathPactLevelUp());
    }

    [ContextMenu("Level up")]
    public void LevelUp()
    {
        commandante.SubirDeNivelImmune();

        // selecionadoPerk stays true until PerkSeleccionado, which keeps DeathPactLevelUp from
        // stacking level-ups.
        selecionadoPerk = true;
        misssionController.cantidadPerks++;

        // Leftover experience carries into the next level: with a target of 130 and the bar full
        // at 100, the target becomes 30 and the reset bar fills again from 1.
        if (subirBarraExp){
            expAlcanzar = expAlcanzar - expSlider.value;
        }
        currentLevel++;
        PonerNivelEnTexto();
        InicializarExpSlider();


        StartCoroutine(StartPerkUp());

        

    }

    public void Pause()
    {
        Debug.Log("Paused");
        Time.timeScale = 0;
    }

    /// <summary>
    /// Time resumes only when no perk is being chosen; otherwise the perk panel stays frozen and,
    /// if it looks collapsed (x scale under 0.9), its enter animation is replayed.
    /// </summary>
    public void Unpause(){
        if(!perkSelectManager.eligiendoPerk){
            Time.timeScale = 1;
        }else if(perkSelectManager.gameObject.activeSelf)
        {
            if (perkSelectManager.transform.localScale.x < 0.9f ){
             perkSelectManager.GetComponent <Animator>().SetTrigger("PerkEnter");
            }
        }

    }

    void PonerNivelEnTexto(){
        expText.text = currentLevel.ToString();
    }

    public void AumentarExperiencia(int experience)
    {
        // Bonuses stack in order: the more-experience perk adds what
        // Util.DevolverNumeroPorPorcentaje gives for 40, then the one-more-minute perk and
        // double-experience mode each double the result.
        int numero = experience;

        //Perk mas exp
        if (PerkController.PERK_MORE_EXP_ACTIVE){
            numero = numero + Util.DevolverNumeroPorPorcentaje(numero, 40);
        }
        //Perk un min mas
        if (PerkController.PERK_ONE_MORE_MIN_ACTIVE){
            numero = numero * 2;
        }

        if (GameModeController.modoSeleccionado == GameModeController.MODO_DOBLE_EXP){
            numero *= 2;
        }
		
		totalExperience += numero;
        // A nonzero target means a fill is running, so the gain is added to it; otherwise the
        // target starts from the bar's current value.
        if (Math.Abs(expAlcanzar) > 0.1f){
            expAlcanzar += numero;
        }else{
            expAlcanzar = expSlider.value + numero; 
        }

		// The ExpEarned percentage applies to the whole target, bar value included: bar at 20,
		// gain 10 and ExpEarned 10 give 30 + 3 = 33.
		expAlcanzar += (expAlcanzar * DEngine.instance.ExpEarned) / 100;
		
        // The per-frame step is a sixtieth of the target, so that example moves 0.55 a frame and
        // reaches 33 in about 24 frames.
        expTicks = expAlcanzar / 60;
        subirBarraExp = true;
    }

    IEnumerator DeathPactLevelUp(){
        int cont = 0;
        // Every 2 scaled seconds a level-up is granted if no perk choice is pending, until three
        // have been granted.
        while (cont < 3){
            yield return new WaitForSeconds(2);
            if (!selecionadoPerk){
                cont++;
                LevelUp();
            }
        }
    }

    IEnumerator ShowRevivePanelWithDelay()
    {
        yield return new WaitForSeconds(2.0f);
        dialogRevive.gameObject.SetActive(true);
        dialogRevive.OnActionOk += ShowAd;
        dialogRevive.OnActionKo += AcabarJuego;

        Debug.Log("ShowRevivePanelWithDelay");

        // Freezes the game under the revive dialog; its handlers choose between ShowAd and
        // AcabarJuego.
        Time.timeScale = 0;
    }

    IEnumerator ShowEndPanelWithDelay()
    {
        yield return new WaitForSeconds(0.25f);
        ShowEndPanel();
    }
	
	IEnumerator RevivirPerk(){
		yield return new WaitForSeconds(2.0f);
		Revivir();
	}

    IEnumerator StartPerkUp(){

        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();
        FxGameObject.SetActive(true);

        // Slow motion at 0.2 scale: the 0.7 s and 0.2 s waits use scaled time, so they last about
        // 3.5 s and 1 s in real time.
        Time.timeScale = 0.2f;

        yield return new WaitForSeconds(0.7f);

        perkGroup.SetActive(true);

        yield return new WaitForSeconds(0.2f);


        // Freezes time only if the perk panel is still waiting for a choice.
        if (perkSelectManager.eligiendoPerk){
            Time.timeScale = 0;
            Debug.Log("StartPerkUp");
        }
    }
}
