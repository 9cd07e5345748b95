// Stand-in for NGUI: UIFont, a bitmap font asset (only referenced, never measured).
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
