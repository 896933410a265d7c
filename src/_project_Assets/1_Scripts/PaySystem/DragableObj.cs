/*
 * Lets a sprite be dragged with pointer events. On drag start it disables its collider, marks
 * itself in the static itemBeginDragged, takes PaySceneController.nextMoneyLayer as its sorting
 * order, and records its position and parent. Each drag event eases it toward the pointer. On
 * release, a parent different from the recorded one advances nextMoneyLayer and leaves the
 * collider disabled; otherwise it tweens back to the start point.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragableObj : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public static GameObject itemBeginDragged;
	private Collider2D coll;
	private Transform startParent;

	public Vector3 startPosition { get; set; }

	public bool isInSlot { get; set; } = false;
	public bool isCanDrag { get; set; } = true;
	public bool isCanTapBack { get; set; } = false;

	private Vector3 positionDestination { get; set; }

	public void Awake()
	{
		coll = gameObject.GetComponent<Collider2D>();
		isCanDrag = true;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (isCanDrag)
		{
			coll.enabled = false;
			itemBeginDragged = gameObject;
			itemBeginDragged.GetComponent<SpriteRenderer>().sortingOrder = PaySceneController.Instance.nextMoneyLayer;
			startPosition = transform.position;
			startParent = transform.parent;
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (isCanDrag)
		{
			Vector3 objectPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			// Moves 10% of the remaining gap per drag event while keeping its own z, so x = 0 with
			// the pointer at x = 10 becomes x = 1.
			transform.position = Vector3.Lerp(transform.position, new Vector3(objectPoint.x, objectPoint.y, transform.position.z), 0.1f);
		}
	}
	public void OnEndDrag(PointerEventData eventData)
	{
		if (isCanDrag)
		{
			itemBeginDragged = null;
			if (transform.parent != startParent)
			{
				PaySceneController.Instance.nextMoneyLayer++;
			}
			else
			{
				coll.enabled = true;
				MoveBack();
			}
		}
	}

	public void MoveBack()
	{
		BackItem();
	}

	void BackItem()
	{
		// Duration is distance divided by 3, so 6 units back takes 2 seconds. On completion the
		// collider is re-enabled and the sorting order resets to 4.
		transform.DOMove(startPosition, Vector3.Distance(transform.position, startPosition) / 3f).OnComplete(() =>
		{
			coll.enabled = true;
			GetComponent<SpriteRenderer>().sortingOrder = 4;
		});
	}
}
