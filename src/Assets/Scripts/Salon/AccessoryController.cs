/*
 * Accessory button that drives its first two children as a pair, giving them the same sprite, size
 * and active state, and on pointer down passes itself to InSalonSceneController and raises
 * takeAccessory.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AccessoryController : MonoBehaviour, IPointerDownHandler
{
    public bool standIn;

    public static event Callback takeAccessory;
    private Transform startPos;
    private GameObject child1, child2;

    private void Awake()
    {
        // startPos is this same Transform, not a copy, so SetStartPos moves the object itself.
        startPos = transform;
        
        child1 = transform.GetChild(0).gameObject;
        // Needs at least two children; Awake fails otherwise.
        child2 = transform.GetChild(1).gameObject;
    }
    public void SetStartPos(Vector3 _startPos)
    {
        startPos.position = _startPos;
    }

    public Transform GetStartPos()
    {
        return startPos;
    }

    public void ActivateButton()
    {
        child1.SetActive(true);
        child2.SetActive(true);
    }

    public void SetChildImg(Sprite sprite)
    {
        child1.gameObject.GetComponent<Image>().sprite = sprite;
        child2.gameObject.GetComponent<Image>().sprite = sprite;

    }

    public void SetSizeImg(int XYValue)
    {
        // Both images become squares with XYValue on each side.
        child1.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(XYValue, XYValue);
        child2.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(XYValue, XYValue);
    }

    public void DeactivateButton()
    {
        child1.SetActive(false);
        child2.SetActive(false);
    }

    public bool IsChildActive()
    {
        // True only when both children are active in the hierarchy, which also needs every parent
        // active.
        if(child1.activeInHierarchy && child2.activeInHierarchy)
        {
            return true;
        }
        return false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        InSalonSceneController.Instance.SetAccesorySprite(gameObject);
        if (takeAccessory != null)
        {
            takeAccessory();
        }
    }

}
