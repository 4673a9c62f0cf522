/*
 * Drop target that advances the tutorial when something is dropped on it during steps 8 or 18,
 * before the normal drop handling runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(CardTemplate))]
public class DroppableTutorial : Droppable
{
    protected TutorialManager TutorialManager;

    public void Awake()
    {
        TutorialManager = FindObjectOfType<TutorialManager>();
    }

    public override void OnDrop(PointerEventData eventData)
    {
        if (TutorialManager.currentStep == 8 || TutorialManager.currentStep == 18)
        {
            TutorialManager.SiguientePaso();
        }
        base.OnDrop(eventData);
    }
}
