/*
 * Tutorial joystick whose press during step 1 advances the tutorial before the normal joystick
 * handling runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VirtualJoystickTutorial : VirtualJoystick
{
    public TutorialManager manager;

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (manager.currentStep == 1)
        {
            manager.SiguientePaso();
        }
        base.OnPointerDown(eventData);
    }
}
