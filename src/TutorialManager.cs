/*
 * Runs the in-game tutorial as a numbered sequence of steps. Every advance goes through
 * SiguientePaso, which increases currentStep, shows that step's text and carries out the step's
 * actions. Advances come from screen touches while the tutorial image is open, the tutorial
 * joystick, card drags and drops, a zombie's death, perk events, and two-second coroutines. To
 * focus a UI element, a step saves its parent, moves it under TutorialGameObject and later moves
 * it back. Step 22 records completion and step 23 starts a normal game.
 */
using System.Collections;
using System.Collections.Generic;
using CloudOnce;
using CloudOnce.CloudPrefs;
using TMPro;
using UnityEngine;

public class TutorialManager : MonoBehaviour {
	public TextMeshProUGUI textoUI;
	public GameObject TutorialGameObject;
	public GameObject joyStick;
	public GameObject baraja;
	public GameObject leftPanel;
	public GameObject ultimateSkillbar;
	public GameObject ultimateSkillContainer;
	public GameObject scoreGameObject;
	public GameObject comboGameObjectK;
	public GameObject[] ExpGameObjects;
	public GameObject[] PlayableGameObjects;
	public Animator tutorialAnimator;
	public GameObject talentSelectGameobject;
	/// <summary>
	/// Starts at 0, whose text EmpezarTutorialRoutine shows. Other components compare it against
	/// fixed step numbers, so renumbering the steps means updating them as well.
	/// </summary>
	[HideInInspector] public int currentStep;

	private ComandanteIATutorial comandanteIa;
	private EnemyController enemyController;
	private GameController gameController;
	/// <summary>
	/// Parent saved before an element is moved under TutorialGameObject, used to put it back.
	/// parentBeforeFocus2 holds a second parent while two elements are focused during steps 17 to
	/// 19.
	/// </summary>
	private Transform parentBeforeFocus;
	private Transform parentBeforeFocus2;
	private PerkSelectManager perkManager;
	/// <summary>
	/// Time of the last accepted advance, used by the 0.2-second debounce in SiguientePaso. Setting
	/// it to 0 lets the next call through at once.
	/// </summary>
	private float lastTimeSkipTutorial;
	/// <summary>
	/// While true, ScreenTouched advances the tutorial; steps that open the tutorial image set it.
	/// </summary>
	private bool imagenTutorialActiva = false;
	private AnalitycsController analitycsController;
	private CloudBool tutorialTerminado;

	private void Start()
	{
		tutorialTerminado = new CloudBool("Tutorial", PersistenceType.Highest, false);
		comandanteIa = FindObjectOfType<ComandanteIATutorial>();
		gameController = FindObjectOfType<GameController>();
		analitycsController = FindObjectOfType<AnalitycsController>();
		// FindObjectsOfTypeAll also finds inactive objects. The first match is used, and indexing
		// throws if there is no match.
		perkManager = Resources.FindObjectsOfTypeAll<PerkSelectManager>()[0];
		enemyController = Resources.FindObjectsOfTypeAll<EnemyController>()[0];
		// Both handlers unsubscribe themselves when they run, so each perk event advances the
		// tutorial only once.
		perkManager.perkEnable += Paso15;
		perkManager.perkSelected += Paso16;
	}

	private void Update() {}

	[ContextMenu("Prueba")]
	public void EmpezarPasoAlto()
	{
		// Sets 12 so that the advance below lands on step 13, for testing from the context menu.
		currentStep = 12;
		SiguientePaso();
	}

	public void Paso15()
	{
		perkManager.perkEnable -= Paso15;
		SiguientePaso();
	}

	public void Paso16()
	{
		// Resetting the debounce lets this advance through even if another step was taken in the
		// last 0.2 seconds.
		lastTimeSkipTutorial = 0f;
		perkManager.perkSelected -= Paso16;
		SiguientePaso();
	}

	public void EmpezarTutorial()
	{
		StartCoroutine(EmpezarTutorialRoutine());
	}
	
	public void ScreenTouched()
	{
		if (imagenTutorialActiva)
		{
			SiguientePaso();
		}
	}

	/// <summary>
	/// Overload that ignores its argument, for binding where a handler must take a GameObject.
	/// </summary>
	public void SiguientePaso(GameObject basura)
	{
		SiguientePaso();
	}

	[ContextMenu("Saltar tuto")]
	public void saltarTutorial()
	{
		comboGameObjectK.transform.SetParent(parentBeforeFocus);
		tutorialTerminado.Value = true;
		NuevaPartida();
	}

	public void SiguientePaso()
	{
		// Calls that arrive within 0.2 seconds of the last accepted one are dropped. After an
		// advance at 10.0 s, a call at 10.1 s is ignored and a call at 10.2 s goes through.
		if (Time.timeSinceLevelLoad >= lastTimeSkipTutorial + 0.2f)
		{
			lastTimeSkipTutorial = Time.timeSinceLevelLoad;
			currentStep++;
			analitycsController.PasoTutorial(currentStep);
			// The text is set after the increment, so it belongs to the new step. Steps with no
			// text in PonerTexto clear the label.
			PonerTexto();
			switch (currentStep)
			{
				case 1:
					imagenTutorialActiva = true;
					tutorialAnimator.SetTrigger("MoveToJoystick");
					joyStick.SetActive(true);
					parentBeforeFocus = joyStick.transform.parent;
					// Moving the element under TutorialGameObject and making it the last sibling
					// draws it above the tutorial overlay. A later step moves it back to the saved
					// parent.
					joyStick.transform.SetParent(TutorialGameObject.transform);
					joyStick.transform.SetAsLastSibling();
					comandanteIa.PonerJoystick();
					break;
				case 2:
					tutorialAnimator.SetTrigger("Close");
					break;
				case 3:
					imagenTutorialActiva = true;
					tutorialAnimator.SetTrigger("Open");
					enemyController.SpawnZombie(new Vector3(2.5f,0,0));
					ZombieEnemy zombieEnemyi = FindObjectOfType<ZombieEnemy>();
					// This zombie's death advances the tutorial. It is the first ZombieEnemy
					// found, and its agent is disabled so it stays in place.
					zombieEnemyi.OnEnemyDeath += SiguientePaso;
					var animatorMonstruo = zombieEnemyi.GetComponentInChildren<Animator>();
					zombieEnemyi.navMeshAgent.enabled = false;
					animatorMonstruo.SetTrigger("Idle");
					break;

				case 4:
					imagenTutorialActiva = false;
					tutorialAnimator.SetTrigger("Close");
					// Step 5 follows on its own two seconds later.
					StartCoroutine(BromaNoDisparaZombie());
					break;
					
				case 5:
					imagenTutorialActiva = true;
					tutorialAnimator.SetTrigger("Open");
					break;

				case 6:
					imagenTutorialActiva = false;
					tutorialAnimator.SetTrigger("Close");
					comandanteIa.GetComponent<Gun>().enabled = true;
					break;
				
				case 7:
					imagenTutorialActiva = true;
					tutorialAnimator.SetTrigger("Open");
					comandanteIa.GetComponent<Gun>().enabled = false;
					break;

				case 8:
					joyStick.transform.SetParent(parentBeforeFocus);
					imagenTutorialActiva = false;
					baraja.SetActive(true);
					parentBeforeFocus = baraja.transform.parent;
					baraja.transform.SetParent(TutorialGameObject.transform);
					baraja.transform.SetAsLastSibling();
					// Expects the deck to have at least five children, which get the triggers "1"
					// through "5".
					for (int i = 0; i < 5; i++)
					{
						var animatorPlayable = baraja.transform.GetChild(i).GetComponent<Animator>();
						animatorPlayable.SetTrigger((i + 1).ToString());
					}
					tutorialAnimator.SetTrigger("MoveForBaraja");
					// The playable areas are also lifted above the overlay so they aren't covered
					// by it.
					foreach (var playableGameObject in PlayableGameObjects)
					{
						playableGameObject.transform.SetParent(TutorialGameObject.transform);
					}
					break;

				case 9:
					imagenTutorialActiva = false;
					tutorialAnimator.SetTrigger("Close");
					// Step 10 follows two seconds later.
					StartCoroutine(SiguientePasoTras2Segundos());
					break;
				
				case 10:
					imagenTutorialActiva = true;
					tutorialAnimator.SetTrigger("Open");
					baraja.transform.SetParent(parentBeforeFocus);
					PonerPlayableAreaEnSuSitio();
					break;
				
				case 11:
					leftPanel.SetActive(true);
					parentBeforeFocus = leftPanel.transform.parent;
					leftPanel.transform.SetParent(TutorialGameObject.transform);
					break;
				
				case 12:
					foreach (var expBar in ExpGameObjects)
					{
						expBar.SetActive(true);
					}
					break;
				
				case 14:
					imagenTutorialActiva = false;
					tutorialAnimator.SetTrigger("Close");
					// Adds exactly the experience still missing on the slider. With a max of 100
					// and a value of 30, it adds 70, which fills the bar.
					gameController.AumentarExperiencia((int) (gameController.expSlider.maxValue - gameController.expSlider.value));
					leftPanel.transform.SetParent(parentBeforeFocus);
					break;
				
				case 15:
					StartCoroutine(PonerBienTiempo());
					imagenTutorialActiva = true;
					tutorialAnimator.SetTrigger("Open");
					break;
				
				case 16:
					imagenTutorialActiva = false;
					tutorialAnimator.SetTrigger("Close");
					parentBeforeFocus = talentSelectGameobject.transform.parent;
					talentSelectGameobject.transform.SetParent(TutorialGameObject.transform);
					talentSelectGameobject.transform.SetAsLastSibling();
					// If a perk was already chosen, step 17 follows at once. The debounce is reset
					// so that this nested call isn't dropped.
					if (perkManager.perkSelectedTutorial)
					{
                        Debug.Log("Saltar paso");
						lastTimeSkipTutorial = 0;
						SiguientePaso();
					}
					break;

				case 17:
					imagenTutorialActiva = true;
					tutorialAnimator.SetTrigger("Open");
					talentSelectGameobject.transform.SetParent(parentBeforeFocus);
					// Two elements are focused at this step, so the ultimate bar's parent goes
					// into parentBeforeFocus2.
					parentBeforeFocus = leftPanel.transform.parent;
					leftPanel.transform.SetParent(TutorialGameObject.transform);
					parentBeforeFocus2 = ultimateSkillbar.transform.parent;
					ultimateSkillbar.transform.SetParent(TutorialGameObject.transform);
					ultimateSkillbar.SetActive(true);
					leftPanel.transform.SetAsLastSibling();
					break;
				
				case 18:
					leftPanel.transform.SetParent(parentBeforeFocus);
					ultimateSkillbar.transform.SetParent(parentBeforeFocus2);
					parentBeforeFocus2 = ultimateSkillContainer.transform.parent;
					ultimateSkillContainer.transform.SetParent(TutorialGameObject.transform);
					ultimateSkillContainer.SetActive(true);
					foreach (var playableGameObject in PlayableGameObjects)
					{
						playableGameObject.transform.SetParent(TutorialGameObject.transform);
					}
					break;
				
				case 19:
					imagenTutorialActiva = false;
					tutorialAnimator.SetTrigger("Close");
					ultimateSkillContainer.transform.SetParent(parentBeforeFocus2);
					// The coroutine advances only if the step is still 19 after two seconds, so an
					// advance made in the meantime isn't followed by a second one.
					StartCoroutine(SiguientePasoTras2SegundosPaso19());
					break;

				case 20:
					imagenTutorialActiva = true;
					tutorialAnimator.SetTrigger("Open");
					parentBeforeFocus = scoreGameObject.transform.parent;
					scoreGameObject.SetActive(true);
					scoreGameObject.transform.SetParent(TutorialGameObject.transform);
					PonerPlayableAreaEnSuSitio();
					break;
				
				case 21:
					scoreGameObject.transform.SetParent(parentBeforeFocus);
					scoreGameObject.transform.SetAsFirstSibling();
					parentBeforeFocus = comboGameObjectK.transform.parent;
					comboGameObjectK.SetActive(true);
					comboGameObjectK.transform.SetParent(TutorialGameObject.transform);
					break;
				
				case 22:
					comboGameObjectK.transform.SetParent(parentBeforeFocus);
					// Completion is written both to the cloud value and to the encrypted local
					// prefs under "Tutorial".
					tutorialTerminado.Value = true;
					EncryptedPlayerPrefs.SetBool("Tutorial", true);
					EncryptedPlayerPrefs.Save();
					break;

				case 23:
					NuevaPartida();
					break;
			}
		}
	}

	private void NuevaPartida()
	{
		// Sets the static selections to scene 0 and normal mode before the screen manager starts
		// the game.
		EscenarioController.escenarioSeleccionado = 0;
		GameModeController.modoSeleccionado = GameModeController.MODO_NORMAL;
		ScreenManager screenManager = FindObjectOfType<ScreenManager>();
		screenManager.NuevaPartida();
	}

	private void PonerPlayableAreaEnSuSitio()
	{
		// Uses the first Canvas that is found.
		Transform canvasTransform = FindObjectOfType<Canvas>().transform;
		foreach (var playableGameObject in PlayableGameObjects)
		{
			playableGameObject.transform.SetParent(canvasTransform);
		}
		// Runs after all areas have been reparented. Each SetSiblingIndex(3) pushes the earlier
		// one down, so with areas A then B, B ends at index 3 and A at 4.
		foreach (var playableGameObject in PlayableGameObjects)
		{
			playableGameObject.transform.SetSiblingIndex(3);
		}
	}

	protected void PonerTexto()
	{
		// Steps not listed keep the empty string, which clears the label.
		string texto = string.Empty;
		switch (currentStep)
		{
			case 0:
				texto = "Welcome, we will learn the basics very quickly, touch anywhere to start";
				break;
			case 1:
				texto = "You can move me with this joystick, put your finger on it and move!";
				break;
			case 3:
				texto = "Perfect! Hey, there is a zombie, I always shot automatically for you. Look!";
				break;
			case 5:
				texto = "(How the hell I can shoot with this gun...)";
				break;
			case 7:
				texto = "Aha! Take that zombie, don't get up again!";
				break;
			case 8:
				texto = "I can also use skills, to use a skill, drag the skill card to the center or double tap on them";
				break;
			case 10:
				texto = "Good job! Zombies will regret to be alive... or dead, whatever. You can unlock more skills in shop";
				break;
			case 11:
				texto = "This is my health bar, Don't let me die please, It feels strange and I lose my talents";
				break;
			case 12:
				texto = "This is my experience bar, every time you start a game you begin at level 1 without talents";
				break;
			case 13:
				texto = "Killing zombies will raise your level, everytime you level up, you can choose a random talent between 4";
				break;
			case 15:
				texto = "There are lots of talents. You can try different combinations of talents every game! Tap on a talent to see description";
				break;
			case 17:
				texto = "This is the bar of your ultimate. You complete it by killing zombies, when filled, you will get an ultimate skill!";
				break;
			case 18:
				texto = "The ultimate is a powerful skill! Each character have a different one! Try it out!";
				break;
			case 20:
				texto = "That was amazing! This is your score, more score means more money!";
				break;
			case 21:
				texto = "This is your combo score! Don't stop hitting zombies or you will lose your combo streak";
				break;
			case 22:
				texto = "You know the basic. Every game you start at level 1, so try to combo your talents to be powerful! Let's go!";
				break;
		}
		textoUI.SetText(texto);
	}

	private IEnumerator PonerBienTiempo()
	{
		// WaitForSecondsRealtime keeps counting while Time.timeScale is 0, which WaitForSeconds
		// would not.
		yield return new WaitForSecondsRealtime(2);
		Time.timeScale = 1;
	}

	private IEnumerator BromaNoDisparaZombie()
	{
		yield return new WaitForSeconds(2);
		SiguientePaso();
	}

	private IEnumerator EmpezarTutorialRoutine()
	{
		yield return new WaitForSeconds(2);
		// Shows the overlay with the step 0 welcome text, and a screen touch then moves to step 1.
		TutorialGameObject.SetActive(true);
		imagenTutorialActiva = true;
		PonerTexto();
	}

	private IEnumerator SiguientePasoTras2Segundos()
	{
		yield return new WaitForSeconds(2);
		SiguientePaso();
	}

	private IEnumerator SiguientePasoTras2SegundosPaso19()
	{
		yield return new WaitForSeconds(2);
		if (currentStep == 19)
		{
			SiguientePaso();
		}
	}
}
