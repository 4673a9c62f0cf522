using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on the card's script object. Draggable hands it a double tap or a drop in the play area,
/// and it fires the card, unless the card is still busy with a timed effect.
/// </summary>
[RequireComponent(typeof(CardTemplate))]
public class Droppable : MonoBehaviour
{
    public virtual void OnDrop(PointerEventData eventData)
    {
        CardTemplate carta = GetComponent<CardTemplate>();
        if (carta.canTriggerPower)
        {
            carta.TriggerPower();
        }
    }
}
