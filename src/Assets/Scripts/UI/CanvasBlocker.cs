/* Script need to handle main pannel gui blocker control */
using UnityEngine;
using UnityEngine.EventSystems;

public class CanvasBlocker : MonoBehaviour, IPointerClickHandler
{
    public delegate void Callback(bool locked);
    public delegate void ActionCallback();

	// event invoked when canvas shown or hide
	public static event Callback OnCanvasLocked;

    // event of click (tap)
    public static event ActionCallback OnClick;

    // send locked param when pannel is shown
    void OnEnable()
    {
        if (OnCanvasLocked != null)
            OnCanvasLocked(true);
    }

    // send unlocked signal when pannel is hide
    void OnDisable()
    {
        if (OnCanvasLocked != null)
            OnCanvasLocked(false);
    }

    // send action when pannel clicked
    void Action()
    {
        if (OnClick != null)
            OnClick();
    }

    // event handler for Click action
    public void OnPointerClick(PointerEventData eventData)
    {
        Action();
    }
}
