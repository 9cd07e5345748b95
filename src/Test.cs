/*
 * Logs a fixed message when NGUI sends OnClick to this object.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    void OnClick()
    {
        Debug.Log("chick");
    }
}
