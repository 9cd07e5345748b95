/*
 * Holds a Click handler whose body is empty.
 */
using UnityEngine;

public class BuyZuoJi : MonoBehaviour {

    public void Click()
    {
    }
}
