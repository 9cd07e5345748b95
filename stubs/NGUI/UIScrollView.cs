// Stand-in for NGUI: UIScrollView, kept plain: its movement axes and the restrict flag the game sets.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }

	public Movement movement = Movement.Horizontal;
	public bool restrictWithinPanel = true;

	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }
}
