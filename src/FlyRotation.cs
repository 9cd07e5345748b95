/*
 * Turns the selected vehicle model around its vertical axis while the touch area is dragged.
 */
using UnityEngine;

public class FlyRotation : MonoBehaviour {
    private Quaternion mScrollCurrent;
    public GameObject TouchObj;
	void OnDrag (Vector2 delta)
    {
        // The child index is the vehicle id minus 20001, so id 20003 selects child 2. A 300-pixel
        // horizontal drag maps to 360 degrees, so 150 pixels gives 180. Children 1, 4 and 5 orbit
        // their second child instead of spinning in place.
        int Idx = FlyData.Instance.mItem.GetFlyID()-20001;
        Transform childTran = TouchObj.transform.GetChild(Idx);
        mScrollCurrent = childTran.localRotation;
        float GdelteY = delta.x/300*360;
        if(Idx ==1 || Idx == 4 || Idx == 5)
        {
            Transform childTranN = childTran.GetChild(1);
            childTran.RotateAround(childTranN.position, new Vector3(0.0f, -GdelteY, 0.0f), 1000.0f * Time.deltaTime);
        }
        else
            childTran.Rotate(0.0f, -GdelteY, 0.0f);
	}
}
