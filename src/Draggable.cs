using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A card in the hand. Two taps close together use it; dragging it above the hand and letting go
/// drops it. Either way the Droppable on the card's script object (a child) gets the drop.
/// </summary>
public class Draggable : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    // Two taps less than this many real seconds apart are a double tap.
    public float tiempoDobleToque = 0.5f;
    // A drag that ends above this share of the screen height ends in the play area.
    public float alturaZonaJuego = 0.3f;

    [HideInInspector]
    public int vecesSeleccionada;

    private float ultimoToque = -1f;
    private Vector3 posicionInicial;

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        // A tap after the double tap time starts the count again.
        if (Time.unscaledTime - ultimoToque > tiempoDobleToque)
        {
            vecesSeleccionada = 0;
        }
        ultimoToque = Time.unscaledTime;
        vecesSeleccionada++;
        if (vecesSeleccionada >= 2)
        {
            SoltarCarta(eventData);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        posicionInicial = transform.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = new Vector3(eventData.position.x, eventData.position.y, posicionInicial.z);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The card goes back to its slot; a card with a timed effect stays there hidden.
        transform.position = posicionInicial;
        if (eventData.position.y > Screen.height * alturaZonaJuego)
        {
            SoltarCarta(eventData);
        }
    }

    private void SoltarCarta(PointerEventData eventData)
    {
        GetComponentInChildren<Droppable>().OnDrop(eventData);
    }
}
