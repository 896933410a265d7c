/*
 * Gives the first two children of a button the same sprite; they are cached in Awake, so at least
 * two must exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonsAccesoryDown : MonoBehaviour
{
    //Вешается на кнопку 

    private GameObject child1, child2;

    private void Awake()
    {
        child1 = transform.GetChild(0).gameObject;
        child2 = transform.GetChild(1).gameObject;
    }



    public void SetChildImg(Sprite sprite)
    {
        child1.gameObject.GetComponent<Image>().sprite = sprite;
        child2.gameObject.GetComponent<Image>().sprite = sprite;
    }

}
