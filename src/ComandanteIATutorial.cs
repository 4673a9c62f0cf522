/*
 * Tutorial version of the AI commander. It starts the tutorial on landing, turns off the enemy
 * controller after the intro animation, and advances step 2 once enough movement has built up.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ComandanteIATutorial : ComandanteIA
{
    private TutorialManager tutorialManager;
    private float distance;

    protected override void Start()
    {
        tutorialManager = FindObjectOfType<TutorialManager>();
        distance = 0;
        base.Start();
    }

    /// <summary>
    /// The tutorial starts before the base landing logic runs.
    /// </summary>
    protected override void SueloAlcanzado()
    {
        tutorialManager.EmpezarTutorial();
        base.SueloAlcanzado();
    }

    public void PonerJoystick()
    {
        // Called by step 1 after the joystick has been activated, because FindObjectOfType only
        // returns active objects.
        joystick = FindObjectOfType<VirtualJoystick>();
    }

    protected override IEnumerator ComprobarAnimacionInicial()
    {
        yield return StartCoroutine(base.ComprobarAnimacionInicial());
        enemyController.enabled = false;
    }

    protected override void Move(Vector3 moveVector)
    {
        base.Move(moveVector);
        // currentPos is the position minus the horizontal move, so the added distance is the XZ
        // length of the vector: (3,0,4) adds 5. The total counts every move since Start.
        Vector3 currentPos = this.transform.position + new Vector3(-moveVector.x,0,-moveVector.z);
        distance += Vector3.Distance(this.transform.position, currentPos);
        if (distance >= 20 && tutorialManager.currentStep == 2)
        {
            tutorialManager.SiguientePaso();
        }
    }
}
