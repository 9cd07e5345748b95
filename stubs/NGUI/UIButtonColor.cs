// Stand-in for NGUI: UIButtonColor, the base of buttons that keeps the button state (colours are not drawn).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;

	[System.NonSerialized] protected State mState = State.Normal;

	public virtual void SetState(State state, bool instant) { mState = state; }
}
