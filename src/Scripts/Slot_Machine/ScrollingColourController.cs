/*
 * Snaps a horizontal carousel of buttons to the centre marker. Each frame, Update finds the button
 * nearest the centre, shows or hides the arrow buttons and, while not dragging, eases the panel so
 * that button sits at the centre. Arrow taps set targetIndex and goToPos so the panel eases to the
 * neighbour. The ScrollRect is enabled only while the pointer is held above world y 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollingColourController : MonoBehaviour
{
    public RectTransform panel;
    public RectTransform center;
    public GameObject[] buttons;
    public GameObject btnRight;
    public GameObject btnLeft;
    public ScrollRect scroll;

    RectTransform newPos;
    float[] distance;
    bool drugging;
    /// <summary>
    /// Spacing between neighbouring buttons in panel units; the panel x that centres item n is n *
    /// -objDistance.
    /// </summary>
    int objDistance;
    /// <summary>
    /// Index of the button nearest the centre marker, recomputed every frame in Update.
    /// </summary>
    int minObjNum;
    int targetIndex;
    bool goToPos;
    void Start()
    {
        distance = new float[buttons.Length];
        // Spacing comes from the first two buttons only, truncated to int, and needs at least two
        // buttons; buttons at x 0 and 250 give 250, so item 3 centres at panel x -750.
        objDistance = (int)Mathf.Abs(buttons[1].GetComponent<RectTransform>().anchoredPosition.x - buttons[0].GetComponent<RectTransform>().anchoredPosition.x);
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Pressing above world y 5 lets the ScrollRect take the drag; pressing below disables
            // it and ends dragging; exactly 5 changes nothing.
            if (mousePosition.y > 5)
            {
                EnableScrollrect();
            }

            if (mousePosition.y < 5)
            {
                DisableScrollrect();
                drugging = false;
            }
        }

        for (int i = 0; i < buttons.Length; i++)
        {
            distance[i] = Mathf.Abs(center.transform.position.x - buttons[i].transform.position.x);
        }
        float minDistance = Mathf.Min(distance);
        for (int i = 0; i < buttons.Length; i++)
        {
            // On a tie the last matching index wins, and Update caps the index at 10.
            if (minDistance == distance[i])
            {
                if (i >= 10)
                {
                    minObjNum  = 10;
                }
                else
                {
                    minObjNum = i;
                }
            }
        }

        // The left arrow hides at index 0 and the right arrow at index 6, both show for 1 to 5,
        // and other indices leave them as they are.
        if (minObjNum == 0 && btnLeft.activeInHierarchy)
        {
            btnLeft.SetActive(false);
        }
        else if (minObjNum == 6 && btnRight.activeInHierarchy)
        {
            btnRight.SetActive(false);
        }
        else if (minObjNum > 0 && minObjNum < 6)
        {
            btnLeft.SetActive(true);
            btnRight.SetActive(true);
        }

        // The lerp factor Time.deltaTime * 2 closes about 3% of the remaining gap per frame at 60
        // fps, so the panel eases toward the position instead of jumping.
        if (!drugging)
        {
            LerpToObj(minObjNum * -objDistance);

        }

        // goToPos stays true until the next StartDrag or EndDrag. With drugging false, both lerps
        // run each frame: the nearest-item pull first, then the target pull.
        if (goToPos)
        {
            LerpToPos(targetIndex * -objDistance);
        }
    }

    void LerpToObj(int position)
    {
        float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 2f);
        Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);

        panel.anchoredPosition = newPosition;
    }

    void LerpToPos(int position)
    {
        float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 2f);
        Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);

        panel.anchoredPosition = newPosition;
    }

    public void StartDrag()
    {
        goToPos = false;
        drugging = true;
    }

    public void EndDrag()
    {
        goToPos = false;
        drugging = false;
    }

    public void ToLeftScrollTap()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            distance[i] = Mathf.Abs(center.transform.position.x - buttons[i].transform.position.x);
        }
        float minDistance = Mathf.Min(distance);
        for (int i = 0; i < buttons.Length; i++)
        {
            if (minDistance == distance[i])
            {
                minObjNum = i;
            }
        }

        // Taps clamp the target to 0 on the left and to the last index on the right; unlike
        // Update, this nearest-index search is not capped at 10.
        if (minObjNum > 0)
        {
            targetIndex = minObjNum - 1;
            goToPos = true;
        }
        else
        {
            targetIndex = 0;
            goToPos = true;
        }
    }

    public void ToRightScrollTap()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            distance[i] = Mathf.Abs(center.transform.position.x - buttons[i].transform.position.x);
        }
        float minDistance = Mathf.Min(distance);
        for (int i = 0; i < buttons.Length; i++)
        {
            if (minDistance == distance[i])
            {
                minObjNum = i;
            }
        }

        if (minObjNum < buttons.Length - 1)
        {
            targetIndex = minObjNum + 1;
            goToPos = true;
        }
        else
        {
            targetIndex = buttons.Length - 1;
            goToPos = true;
        }
    }

    public void EnableScrollrect()
    {
        scroll.enabled = true;
    }

    public void DisableScrollrect()
    {
        scroll.enabled = false;
    }
}
