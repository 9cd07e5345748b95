/*
 * Mirror of ZuoJiLeftRotate: spins the centre ride model the opposite way at 300 degrees per
 * second from press until click, or until CreateZuoJis reports the mouse released.
 */
using UnityEngine;

public class ZuoJiRightRotate : MonoBehaviour
{
    private bool m_isPressed = false;
    private float _time = 0f;
    void OnPress()
    {
        m_isPressed = true;
    }
    void OnClick()
    {
        m_isPressed = false;
        _time = 0f;
    }
    void Update()
    {
        // The release flag is checked before the press flag, so it cancels a press in the same
        // frame.
        if (CreateZuoJis.Instance.m_RideMouseUp)
        {
            m_isPressed = false;
            return;
        }
        if (m_isPressed)
        {
            GameObject player = CreateZuoJis.Instance.GetCenterPlayer();
            Quaternion q = player.transform.localRotation;
            player.transform.Rotate(0.0f, -Time.deltaTime * 300.0f, 0.0f);
        }
    }
}
