/*
 * Drives a paged horizontal carousel. A ScrollRect moves the panel during a drag; otherwise Update
 * eases the panel's anchored x toward -minObjNum * objDistance. Pages start at button indices 0,
 * 4, 8 and 12, and minObjNum/4 picks the page dot to highlight. A drag end snaps to the next page
 * in the drag direction, the arrow taps step one page, and InSalonSceneController.levelFinished
 * turns scrolling off.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollingController : MonoBehaviour
{
    static ScrollingController instance;

    public static event CallbackBool startScroll;

    public static ScrollingController Instance { get { return instance; } }

    public RectTransform panel;
    public RectTransform center;
    public GameObject[] buttons;
    public GameObject btnRight;
    public GameObject btnLeft;
    public List<Image> points;
    public ScrollRect scroll;

    /// <summary>
    /// Dot colour read from points[0] in Start and restored on every dot before one is highlighted.
    /// </summary>
    Color startPointsColor;

    RectTransform newPos;
    private float[] distance;
    /// <summary>
    /// True during a drag and after an arrow tap; while it is set, Update skips the slow LerpToObj
    /// easing.
    /// </summary>
    private bool drugging;
    /// <summary>
    /// Spacing between the first two buttons, truncated to int; the panel target for index n is n
    /// times this value, negated.
    /// </summary>
    private int objDistance;
    /// <summary>
    /// Index the panel settles on: set to 0, 4, 8 or 12 by the snapping switches, and clamped to
    /// 0..12 by the arrow taps.
    /// </summary>
    private int minObjNum;
    /// <summary>
    /// Page start from the last snap; CheckDistance and LerpToPosTutorial compare the new index
    /// against it to choose the snap direction.
    /// </summary>
    private int lastMinObjNum;
    private int targetIndex;
    /// <summary>
    /// Set by the arrow taps so that Update runs the faster LerpToPos; cleared when a drag starts
    /// or ends.
    /// </summary>
    private bool goToPos;
    private bool canScroll;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A second instance removes only this component, not its GameObject.
            DestroyImmediate(this);
        }
    }

    void Start()
    {

        canScroll = true;
        // Needs at least two buttons, and points must reach index 3, because minObjNum 12
        // highlights dot 3.
        startPointsColor = points[0].color;
        distance = new float[buttons.Length];

        // Example: buttons at x 0 and 300 give objDistance 300, so index 4 targets x -1200.
        objDistance = (int)Mathf.Abs(buttons[1].GetComponent<RectTransform>().anchoredPosition.x - buttons[0].GetComponent<RectTransform>().anchoredPosition.x);

        ColoredPoint(minObjNum / 4);
    }

    private void OnEnable()
    {
        InSalonSceneController.levelFinished += BlockScroll;
    }

    private void OnDisable()
    {
        InSalonSceneController.levelFinished -= BlockScroll;
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            
            // A held pointer below world y -3.4 enables the ScrollRect, but only while canScroll
            // is set; above -3.4 it disables it, and exactly -3.4 changes nothing.
            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            if (touchPosition.y < -3.4f && canScroll)
            {
                EnableScrollrect();
            }

            if (touchPosition.y > -3.4f)
            {
                DisableScrollrect();
            }
        }

        // At index 0 only the right arrow shows, at 12 only the left, and anywhere in between both
        // show.
        if (minObjNum <= 0 && btnLeft.activeInHierarchy)
        {
            btnLeft.SetActive(false);
            btnRight.SetActive(true);
        }
        else if (minObjNum >= 12 && btnRight.activeInHierarchy)
        {
            btnRight.SetActive(false);
            btnLeft.SetActive(true);
        }
        else if (minObjNum > 0 && minObjNum < 12)
        {
            btnLeft.SetActive(true);
            btnRight.SetActive(true);
        }


        // Example: at 60 fps LerpToObj closes about 8% of the remaining gap each frame (5/60) and
        // LerpToPos about 17% (10/60).
        if (!drugging)
            LerpToObj(minObjNum * -objDistance);

        if (goToPos)
            LerpToPos(minObjNum * -objDistance);
    }

    /// <summary>
    /// Applies CheckDistance's page snap to a given index: below lastMinObjNum it rounds down to
    /// the page start, above it rounds up to the next multiple of 4, and an equal index changes
    /// nothing.
    /// </summary>
    public void LerpToPosTutorial(int pos)
    {
        if (pos < lastMinObjNum)
        {
            switch (pos)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    minObjNum = 0;
                    lastMinObjNum = minObjNum;
                    ColoredPoint(minObjNum / 4);
                    break;

                case 4:
                case 5:
                case 6:
                case 7:
                    minObjNum = 4;
                    lastMinObjNum = minObjNum;
                    ColoredPoint(minObjNum / 4);
                    break;

                case 8:
                case 9:
                case 10:
                case 11:
                    minObjNum = 8;
                    lastMinObjNum = minObjNum;
                    ColoredPoint(minObjNum / 4);
                    break;

            }
        }
        else if (pos > lastMinObjNum)
        {
            switch (pos)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    minObjNum = 4;
                    lastMinObjNum = minObjNum;
                    ColoredPoint(minObjNum / 4);
                    break;

                case 5:
                case 6:
                case 7:
                case 8:
                    minObjNum = 8;
                    lastMinObjNum = minObjNum;
                    ColoredPoint(minObjNum / 4);
                    break;

                case 9:
                case 10:
                case 11:
                case 12:
                    minObjNum = 12;
                    lastMinObjNum = minObjNum;
                    ColoredPoint(minObjNum / 4);
                    break;

            }
        }

    }

    void CheckDistance()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            distance[i] = Mathf.Abs(center.transform.position.x - buttons[i].transform.position.x);
        }

        float minDistance = Mathf.Min(distance);

        for (int a = 0; a < buttons.Length; a++)
        {
            // Each index tied at the minimum distance runs the snap, so a later tie can override
            // an earlier one.
            if (minDistance == distance[a])
            {
                Debug.Log(a);
                // Example with lastMinObjNum 4: nearest index 3 snaps back to 0, index 5 snaps
                // forward to 8, and index 4 keeps the page.
                if (a < lastMinObjNum)
                {
                    switch (a)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                            minObjNum = 0;
                            lastMinObjNum = minObjNum;
                            ColoredPoint(minObjNum / 4);
                            break;

                        case 4:
                        case 5:
                        case 6:
                        case 7:
                            minObjNum = 4;
                            lastMinObjNum = minObjNum;
                            ColoredPoint(minObjNum / 4);
                            break;

                        case 8:
                        case 9:
                        case 10:
                        case 11:
                            minObjNum = 8;
                            lastMinObjNum = minObjNum;
                            ColoredPoint(minObjNum / 4);
                            break;

                    }
                }
                else if (a > lastMinObjNum)
                {
                    switch (a)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            minObjNum = 4;
                            lastMinObjNum = minObjNum;
                            ColoredPoint(minObjNum / 4);
                            break;

                        case 5:
                        case 6:
                        case 7:
                        case 8:
                            minObjNum = 8;
                            lastMinObjNum = minObjNum;
                            ColoredPoint(minObjNum / 4);
                            break;

                        case 9:
                        case 10:
                        case 11:
                        case 12:
                            minObjNum = 12;
                            lastMinObjNum = minObjNum;
                            ColoredPoint(minObjNum / 4);
                            break;

                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets every dot, then whitens one; index must be below points.Count.
    /// </summary>
    void ColoredPoint(int index)
    {
        foreach (Image point in points)
        {
            point.color = startPointsColor;
        }

        points[index].color = Color.white;
    }
    void LerpToObj(int position)
    {
        float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 5f);
        Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);

        panel.anchoredPosition = newPosition;

    }

    void LerpToPos(int position)
    {
        float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 10f);
        Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);

        panel.anchoredPosition = newPosition;
    }

    /// <summary>
    /// Tweens the panel to an absolute anchored x over two seconds with DOTween instead of easing
    /// it frame by frame.
    /// </summary>
    void MoveToPos(int position)
    {

        Vector2 newPosition = new Vector2(position, panel.anchoredPosition.y);
        panel.DOAnchorPos(newPosition, 2f, false);
    }

    /// <summary>
    /// Setting drugging stops Update from pulling the panel while the ScrollRect follows the drag.
    /// </summary>
    public void StartDrag()
    {
        if (canScroll)
        {
            if (startScroll != null)
                startScroll(false);

            goToPos = false;
            drugging = true;
        }
    }

    public void EndDrag()
    {
        // Clearing drugging hands the panel back to LerpToObj once CheckDistance has chosen the
        // page.
        if (canScroll)
        {
            goToPos = false;
            drugging = false;
            CheckDistance();
        }
    }

    /// <summary>
    /// From now on StartDrag, EndDrag and both arrow taps return without doing anything.
    /// </summary>
    void BlockScroll()
    {
        DisableScrollrect();
        canScroll = false;

    }

    public void ToLeftScrollTap()
    {
        if (!canScroll)
            return;

        if(startScroll != null)
            startScroll(false);

        for (int i = 0; i < buttons.Length; i++)
        {
            distance[i] = Mathf.Abs(center.transform.position.x - buttons[i].transform.position.x);
        }

        float minDistance = Mathf.Min(distance);

        for (int a = 0; a < buttons.Length; a++)
        {
            // On a tie the last matching index wins, because each match overwrites minObjNum.
            if (minDistance == distance[a])
            {
                minObjNum = a;
            }
        }

        // Example: nearest index 8 gives 4 and page dot 1; nearest index 2 gives -2, which is
        // clamped to 0.
        minObjNum -= 4;

        if (minObjNum < 0)
            minObjNum = 0;
        lastMinObjNum = minObjNum;

        ColoredPoint(minObjNum/4);

        // With both flags set, Update skips LerpToObj and runs LerpToPos until the next drag
        // clears them.
        goToPos = true;
        drugging = true;
    }

    public void ToRightScrollTap()
    {
        if (!canScroll)
            return;

        if (startScroll != null)
            startScroll(false);

        for (int i = 0; i < buttons.Length; i++)
        {
            distance[i] = Mathf.Abs(center.transform.position.x - buttons[i].transform.position.x);
        }

        float minDistance = Mathf.Min(distance);

        for (int a = 0; a < buttons.Length; a++)
        {
            if (minDistance == distance[a])
            {
                minObjNum = a;
            }
        }

        // Example: nearest index 8 gives 12 and page dot 3; nearest index 12 gives 16, which is
        // clamped back to 12.
        minObjNum += 4;

        if (minObjNum > 12)
            minObjNum = 12;
        lastMinObjNum = minObjNum;

        ColoredPoint(minObjNum/4);

        goToPos = true;
        drugging = true;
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
