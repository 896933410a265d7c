/*
 * Stores one integer value on a component and adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyController : MonoBehaviour {
    public int value;
}
