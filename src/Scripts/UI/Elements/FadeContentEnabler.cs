/*
 * Hides all direct children each time it is enabled and shows them once SceneLoader reports
 * progress above zero, listening only while enabled.
 */
using UnityEngine;
using DG.Tweening;
using FenveFen;

public class FadeContentEnabler : MonoBehaviour {

    GameObject[] children;

	void Awake () {
        // Children are snapshotted once, so any added later are never toggled.
        children = new GameObject[transform.childCount];
        for(int i = 0; i < children.Length; i++)
        {
            children[i] = transform.GetChild(i).gameObject;
        }
	}

    void OnEnable()
    {
        EnableChildren(false);
        SceneLoader.OnLoadProgressChange += OnLoadProgressChange;
    }

    void OnDisable()
    {
        SceneLoader.OnLoadProgressChange -= OnLoadProgressChange;
        
    }
	
    void OnLoadProgressChange(float progress)
    {
        if (progress > 0)
            EnableChildren(true);
    }

    void EnableChildren(bool param) {
        for(int i = 0; i < children.Length; i++)
            children[i].SetActive(param);
    }

	
}
