/*
    Script which listen for banner events (show, hide),
    calculate banner rect and create pannel object
    to block user interaction with background banner controlls
*/
using UnityEngine;
using UnityEngine.UI;

using AdmobAdLib;
using FenveFen;

public class BannerPanelController : BannerListener
{
    RectTransform panel;			// pannel object to block user interaction when banner shown
    protected float margin = 0.2f;	// margin around banner rect (banner height * margin)

    void Awake()
    {
        panel = GetComponent<RectTransform>();
    }

    // set margin and update panel params
    public float Margin
    {
        get { return margin; }
        set { margin = value; UpdateBannerPanel(); }
    }

    // update pannel params by banner
    protected override void BannerUpdated(Vector2 sz, Vector2 anchor)
    {
        if (ManagerGoogle.Instance != null && panel != null)
        {
            float delta_size = sz.y * margin;
            // increase banner rect size
            sz.x += delta_size;
            sz.y += delta_size;

            // set panel params
            panel.sizeDelta = sz;
            panel.pivot = anchor;
            panel.anchorMax = anchor;
            panel.anchorMin = anchor;
            panel.anchoredPosition = GetPos(delta_size, anchor);
        }
    }

    // get output position of the panel
    Vector2 GetPos(float delta_size, Vector2 pivot)
    {
        delta_size *= 0.5f;
        return new Vector2(GetAxisOffset(delta_size, pivot.x), GetAxisOffset(delta_size, pivot.y));
    }

    // get offset by axis
    float GetAxisOffset(float offset, float pivot)
    {
        float res = 0;
        if (pivot == 0)
            res -= offset;
        if (pivot == 1)
            res += offset;

        return res;
    }
}
