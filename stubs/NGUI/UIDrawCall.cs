// Stand-in for NGUI: UIDrawCall, here only for its Clipping kinds.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, SoftClip }
}
