/*
 * Card drag handle that advances the tutorial when a card is selected twice during the skill
 * steps.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DraggableTutorial : Draggable
{
    protected TutorialManager TutorialManager;

    public void Start()
    {
        TutorialManager = FindObjectOfType<TutorialManager>();
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        // Steps 8 and 18 are the skill-card steps. The base handler runs first, so the selection
        // counter already includes this click.
        if (TutorialManager.currentStep == 8 || TutorialManager.currentStep == 18)
        {
            if (vecesSeleccionada >= 2)
            {
                TutorialManager.SiguientePaso();
            }
        }
    }
}
