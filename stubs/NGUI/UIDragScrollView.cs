// Stand-in for NGUI: UIDragScrollView, which names the scroll view its object drags (plain).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
