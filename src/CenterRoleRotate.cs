/*
 * Rotates the center player of BasePlayerCircle about its local Y axis while this control is held
 * down. The rotation is counter-clockwise when viewed from above.
 */
using UnityEngine;

public class CenterRoleRotate : MonoBehaviour
{
    private bool m_isPressed;
    private float _time;
    /// <summary>
    /// Set on press and cleared on click. BasePlayerCircle's m_RoleMouseUp flag also clears it.
    /// </summary>
    void OnPress()
    {
        m_isPressed = true;
    }
    void OnClick()
    {
        m_isPressed = false;
        _time = 0f;
    }
	// Update is called once per frame
	void Update ()
	{
        // A released mouse on the role circle cancels the hold before any rotation this frame.
        if (BasePlayerCircle.Instance.m_RoleMouseUp)
        {
            m_isPressed = false;
            return;
        }
        if (m_isPressed)
        {
			GameObject queryRole = BasePlayerCircle.Instance.GetCenterPlayer();
			Quaternion roeRes = queryRole.transform.localRotation;
			// The turn is +300 degrees per second, scaled by frame time. This is the opposite way
			// to CenterRoleRight.
			queryRole.transform.Rotate(0f,Time.deltaTime*300,0f);
            
        }
	}
}
