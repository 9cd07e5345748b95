/*
 * Dragging turns child ItemID − 30001 of TouchObj (ID 30003 is child 2); 300 pixels of horizontal
 * drag make 360 degrees.
 */
using UnityEngine;

public class PetRotation : MonoBehaviour {

	Quaternion mScrollCurrent;
	public GameObject TouchObj;

	void OnDrag(Vector2 delta) {
		int index = QPetData.Instance.mItem.GetItemID() - 30001;
		Transform  tran= TouchObj.transform.GetChild(index);
		mScrollCurrent = tran.localRotation;
		float Rotate = delta.x/300*360;
		tran.Rotate( 0, -Rotate,0);
	}
}
