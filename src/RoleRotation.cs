/*
 * Spins the centered role's model around its vertical axis as the player drags.
 */
using UnityEngine;
using ALLGameTables;

public class RoleRotation : MonoBehaviour
{
    public GameObject TouchObj;
    private Quaternion mScrollCurrent;
    private void OnDrag(Vector2 delta)
    {
        Transform tempTransform = TouchObj.transform.GetChild(BasePlayerCircle.Instance.GetCenterPlayerID() +1);
        mScrollCurrent = tempTransform.localRotation;        
        // 200 units of horizontal drag make one full turn.
        float rotation = delta.x / 200 * 360;                      
        tempTransform.Rotate(0, -rotation, 0);
    }
}
