/*
 * OnMouseDown is Unity's click callback for this object's collider; its body is empty, so a click
 * does nothing here.
 */
using UnityEngine;

public class EnterMask : MonoBehaviour
{
    void OnMouseDown()
    {
    }
}
