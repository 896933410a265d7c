/*
 * Puts each listed renderer on sorting layer "Line_" plus an index from LayerIndex or the caller,
 * or shifts every sorting order by an offset.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpritesReorder : MonoBehaviour {

    public List<SpriteRenderer> ToReorder;
    public int LayerIndex;

	void Awake () {
	}
	
    //Reorder Client layer

	public void Reorder()
    {
        foreach (SpriteRenderer sR in ToReorder)
            sR.sortingLayerName = "Line_"+LayerIndex;
    }

    //For the level run scene

    public void Reorder(int LayerIndex)
    {
        // The parameter shadows the field here, so LayerIndex stays unchanged.
        foreach (SpriteRenderer sR in ToReorder)
            sR.sortingLayerName = "Line_" + LayerIndex;
    }

    public void ReorderRun(int pointsToAdd)
    {
        foreach (SpriteRenderer sR in ToReorder)
            sR.sortingOrder += pointsToAdd;
    }

    void TakeSprites()
    {
        // Appends each direct child's SpriteRenderer, with null where a child has none.
        for (int i = 0; i < transform.childCount; i++)
            ToReorder.Add(transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>());
    }
    
}
