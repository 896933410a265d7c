/*
 * Acts as a slot for money items. A tap moves the TapableObj item into this slot only when the
 * slot is empty; a drop accepts the dragged item only if PaySceneController says its value fits
 * the price, then pins it here and passes the value to ChangePayed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropObjResiver : MonoBehaviour, IDropHandler, IPointerDownHandler
{
	public GameObject itemPosition => transform.childCount > 0 ? transform.GetChild(0).gameObject : null;

	public void OnPointerDown(PointerEventData eventData)
	{
		if (TapableObj.itemBeginTapable != null)
		{
			if (!itemPosition)
			{
				if (TapableObj.itemBeginTapable)
				{
					TapableObj.itemBeginTapable.transform.SetParent(transform);
					TapableObj.itemBeginTapable.transform.localScale = new Vector3(1, 1, 0f);
				}
			}
		}
	}

	public void OnDrop(PointerEventData eventData)
	{
		Debug.Log("Stand");
		if (DragableObj.itemBeginDragged != null)
		{
			int item = DragableObj.itemBeginDragged.GetComponent<MoneyController>().value;
			if (PaySceneController.Instance.IsItInRangeOfPrise(item))
			{
				DragableObj.itemBeginDragged.transform.SetParent(transform);
				// X is clamped to the slot's span of -1.85 to 2.05, while y is fixed at 0.2.
				Vector3 v = new Vector3(Mathf.Clamp(DragableObj.itemBeginDragged.transform.localPosition.x, -1.85f, 2.05f), 0.2f, DragableObj.itemBeginDragged.transform.localPosition.z);
				DragableObj.itemBeginDragged.transform.localPosition = v;
				DragableObj.itemBeginDragged.transform.localScale = new Vector3(1f, 1f, 0f);

				PaySceneController.Instance.ChangePayed(item);
			}

		}
	}
}
