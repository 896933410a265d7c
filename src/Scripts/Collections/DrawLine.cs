/*
 * Spawns spark particles along the cursor path while the left mouse button is held, and clears the
 * drawn line once input stops. Update counts the time since the last mouse press or hold. After
 * more than 0.1 s without either, DeleteDrawLine runs: it empties the points and circles, or
 * disables the LineRenderer when no points remain.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrawLine : MonoBehaviour
{
    LineRenderer lineRnd;

    public ParticleSystem stars_1;

    Vector2 pos1;
    Vector2 pos2;

    float delete_draw_line_timer;

    /// <summary>
    /// Set in Awake, so the last DrawLine to wake is the one other code reaches.
    /// </summary>
    public static DrawLine instance { get; private set; }

    List<Vector3> pointsList = new List<Vector3>();
    List<GameObject> circlesList = new List<GameObject>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        lineRnd = GetComponent<LineRenderer>();
        lineRnd.sortingOrder = 90;  // set sorting
        lineRnd.SetVertexCount(0);  

        circlesList.Clear();
    }

    void Update()
    {
        delete_draw_line_timer += Time.deltaTime;

        // Holding the button zeroes the timer every frame, so this fires only after release and
        // then again every 0.1 s.
        if (delete_draw_line_timer > 0.1f)
        {
            DeleteDrawLine();
            delete_draw_line_timer = 0;
        }

        #region Mouse Buttons

        // First Click
        if (Input.GetMouseButtonDown(0))
        {
            delete_draw_line_timer = 0;

            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = -1;     // bind to line layer
            Vector2 pos2D = new Vector2(pos.x, pos.y);
            pos1 = pos2D;
        }
        // Holding mouse click
        if (Input.GetMouseButton(0))
        {
            delete_draw_line_timer = 0;

            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = -1;     // bind to line layer
            Vector2 pos2D = new Vector2(pos.x, pos.y);
            pos2 = pos2D;

            // if cursor didn't move - do nothing
            if (Vector2.Distance(pos1, pos2) < 0.1f)
            {
                return;
            }
            else
                pos1 = pos2;

            // Sparks from a point to a point
            if (pointsList.Count < 20)
            {
                Instantiate(stars_1, pos, stars_1.transform.rotation);
            }
        }
        #endregion
    }
        
    public void CleanPointsList()
    {
        // remove it from the screen
        lineRnd.SetVertexCount(0);

        // clear it
        pointsList.Clear();

        // Delete all circles
        for(int i = 0; i < circlesList.Count; i++)
        {
            Destroy(circlesList[i]);
        }
        circlesList.Clear();
    }

    public void DeleteDrawLine()
    {
        if (pointsList.Count > 0)
        {
            // remove it from the screen
            CleanPointsList();
        }
        else
        {
            lineRnd.enabled = false;
        }
    }
}
