// Stand-in for NGUI: UIGrid, which lays out its children in cells, with the game's own LowerOthers/HigherOthers.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	void Start() { Reposition(); }

	// Places the children from the top-left cell: along a row (Horizontal) or a column (Vertical), starting a new
	// line after maxPerLine when it is set. Inactive children take no cell when hideInactive is on.
	public void Reposition()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));

		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}

	// The game's addition: an entry at world height y grew by `amount` world units, so the children below it
	// move down by that much (LowerOthers) or back up when it shrinks again (HigherOthers).
	public void LowerOthers(float y, float amount) { ShiftBelow(y, -amount); }

	public void HigherOthers(float y, float amount) { ShiftBelow(y, amount); }

	void ShiftBelow(float y, float dy)
	{
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			Vector3 p = t.position;
			if (p.y < y - 0.0001f) t.position = new Vector3(p.x, p.y + dy, p.z);
		}
	}
}
