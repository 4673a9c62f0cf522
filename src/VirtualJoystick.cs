using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick: the drag offset from the centre of its RectTransform, over half its width,
/// gives Horizontal and Vertical in -1..1. Letting go returns both to 0.
/// </summary>
public class VirtualJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    private RectTransform fondo;
    private Vector2 inputVector;

    private void Awake()
    {
        fondo = GetComponent<RectTransform>();
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 centro = new Vector2(fondo.position.x, fondo.position.y);
        Vector2 offset = (eventData.position - centro) / (fondo.sizeDelta.x / 2);
        inputVector = Vector2.ClampMagnitude(offset, 1);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        inputVector = Vector2.zero;
    }

    public float Horizontal()
    {
        return inputVector.x;
    }

    public float Vertical()
    {
        return inputVector.y;
    }
}
