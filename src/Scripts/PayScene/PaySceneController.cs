/*
 * Holds the price and running payment for the pay scene through a single static instance: a random
 * price is shown at start and payments add up toward it.
 */
using UnityEngine;

public class PaySceneController : MonoBehaviour
{
    private static PaySceneController instance;
    public TextMesh prise;
    public TextMesh payed;

    private int currentValue;
    private int priseRand;

    public static PaySceneController Instance
    {
        get
        {
            return instance;
        }
    }
   
    [HideInInspector]
    public int nextMoneyLayer { get; set; }

    void Start()
    {
        nextMoneyLayer = 4;
        SetPrise();
    }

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

    void SetPrise()
    {
        // Integer range gives a price from 2 to 36.
        priseRand = Random.Range(2, 37);
        prise.text = priseRand.ToString();
    }

    /// <summary>
    /// Returns true while the payment would not exceed the price; with price 10 and 7 paid, 3 is
    /// allowed but 4 is not. ChangePayed does no such check.
    /// </summary>
    public bool IsItInRangeOfPrise(int value)
    {
        if (currentValue + value > priseRand)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void ChangePayed(int value)
    {
        currentValue += value;
        payed.text = currentValue.ToString();
    }
}
