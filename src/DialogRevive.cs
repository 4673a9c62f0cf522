using System;
using UnityEngine;

/// <summary>
/// Offers one revive through a rewarded ad after the player dies. GameController opens it and
/// listens to both buttons while it is open; the dialog hides itself on either answer.
/// </summary>
public class DialogRevive : MonoBehaviour
{
    public event Action OnActionOk;
    public event Action OnActionKo;

    // Button "revive": watch the ad.
    public void Aceptar()
    {
        gameObject.SetActive(false);
        OnActionOk?.Invoke();
    }

    // Button "give up": the game ends.
    public void Rechazar()
    {
        gameObject.SetActive(false);
        OnActionKo?.Invoke();
    }
}
