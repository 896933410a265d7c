using UnityEngine;

namespace FenveFen
{
	public static class RectTransformUtils {

		// move the pivot to the centre, the rect staying where it is
		public static void CenterPivot(RectTransform rectTransform)
		{
			Vector2 center = new Vector2 (0.5f, 0.5f);
			Vector2 shift = center - rectTransform.pivot;
			Vector2 size = rectTransform.rect.size;
			Vector3 scale = rectTransform.localScale;

			rectTransform.pivot = center;
			rectTransform.anchoredPosition += new Vector2 (shift.x * size.x * scale.x, shift.y * size.y * scale.y);
		}
	}
}
