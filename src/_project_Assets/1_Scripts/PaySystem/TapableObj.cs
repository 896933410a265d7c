using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On pointer down, publishes this object in the static itemBeginTapable and records its local
/// position and its parent.
/// </summary>
public class TapableObj : MonoBehaviour, IPointerDownHandler
{
	public static GameObject itemBeginTapable;
	Transform startParent;
	public Vector3 startPosition { get; set; }
	float speed;
	public void Awake()
	{
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		itemBeginTapable = gameObject;
		if (itemBeginTapable != null)
		{
			print("tap work");
			startPosition = transform.localPosition;
			startParent = transform.parent;
		}
	}
}
