/*
 * Moves a UI cursor with the Horizontal and Vertical input axes and turns joystick button 0 into a
 * click on whatever UI lies under it. Each frame, Update shifts the cursor by the axis values
 * times joystickSpeed and clamps its anchored position to the screen. On the button press it calls
 * Click, which raycasts through the GraphicRaycaster and sends a pointer click to the first hit
 * that can take one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JoystickCursor : MonoBehaviour
{
    public float joystickSpeed = 0.75f;
    public float joystickLimitOffset = 20;
    public LayerMask uiMask;
    public GraphicRaycaster gr;

	public Image cursorImage;
	/// <summary>
	/// Set on the first nonzero axis input, so the cursor image is activated only once; Start
	/// clears it.
	/// </summary>
	private bool cursorMostrado;

	void Start()
	{
		cursorMostrado = false;
	}
    void Update ()
    {
        Vector3 proposedPosition = Vector3.zero;

        proposedPosition.x = Horizontal();

        proposedPosition.y = Vertical();

		if(proposedPosition.x!=0 || proposedPosition.y!=0)
		{

			if(!cursorMostrado)
			{
				cursorMostrado = true;
				cursorImage.gameObject.SetActive(true);
			}
		}

        // Movement is per frame with no Time.deltaTime factor; a full axis value of 1 with speed
        // 0.75 moves the cursor 0.75 units each frame.
        transform.position = transform.position + proposedPosition * joystickSpeed;

        // Clamps anchoredPosition so x stays in 0..Screen.width - joystickLimitOffset and y stays
        // in joystickLimitOffset..Screen.height. For example, with a width of 800 and an offset of
        // 20, x stops at 780. The cast needs the object to carry a RectTransform.
        RectTransform r = (RectTransform)transform;
        //OFF CAMERA
        if (r.anchoredPosition.x < 0)
        {
            r.anchoredPosition = new Vector2(0, r.anchoredPosition.y);
        }
        else if (r.anchoredPosition.x > Screen.width - joystickLimitOffset)
        {
            r.anchoredPosition = new Vector2(Screen.width - joystickLimitOffset, r.anchoredPosition.y);
        }
        if (r.anchoredPosition.y < joystickLimitOffset)
        {
            r.anchoredPosition = new Vector2(r.anchoredPosition.x, joystickLimitOffset);
        }
        else if (r.anchoredPosition.y > Screen.height)
        {
            r.anchoredPosition = new Vector2(r.anchoredPosition.x, Screen.height);
        }


        if (Input.GetKeyDown(KeyCode.JoystickButton0))
        {
            Click();
        }
    }

    public void Click()
    {
        PointerEventData data = new PointerEventData(null);
        // The anchored position of the cursor is used as the screen position for the raycast.
        data.position = ((RectTransform)transform).anchoredPosition;
        List<RaycastResult> results = new List<RaycastResult>();
        gr.Raycast(data, results);
        if (results.Count > 1)
        {
            Debug.Log(results[1].gameObject.transform.name);
        }
        // Starts at index 1, so the first raycast result is passed over. Each later hit is tried
        // in order, and the loop stops at the first one with an EventTrigger, which is preferred
        // over another IPointerClickHandler on the same object. With fewer than two results,
        // nothing is clicked.
        int numeroColision = 1;
        bool encontrado = false;
        while (!encontrado && numeroColision < results.Count)
        {
          	EventTrigger trigger = results[numeroColision].gameObject.GetComponent<EventTrigger>();
			IPointerClickHandler clickHandler = results[numeroColision].gameObject.GetComponent<IPointerClickHandler>();
			if(trigger!=null){
				trigger.OnPointerClick(data);
				return;
			}
			else if (clickHandler != null){
				clickHandler.OnPointerClick(data);
				return;
			}
            numeroColision++;
        }
    }

    /// <summary>
    /// Axis values run from -1 to 1 and serve as the per-frame step direction.
    /// </summary>
    public float Horizontal()
    {
        return Input.GetAxis("Horizontal");
    }
    public float Vertical()
    {
        return Input.GetAxis("Vertical");
    }
}
