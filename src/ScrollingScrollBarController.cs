/*
 * Snaps the panel to its starting anchored position when the scrollbar hits 0 and to a fixed end
 * position when it hits 1; in-between values leave it untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollingScrollBarController : MonoBehaviour
{
    public Scrollbar scrollBar;
    public RectTransform panel;
    Vector3 minPos, maxPos;

    void Start()
    {
        minPos = panel.anchoredPosition;
        maxPos = new Vector3(-716, 0, 0);

    }

    void Update()
    {
        if (scrollBar.value <= 0.0f)
        {
            panel.anchoredPosition = minPos;
        }

        if (scrollBar.value >= 1.0f)
        {
            panel.anchoredPosition = maxPos;
        }
    }
}
