/*
 * On start, registers this object with VipControl as the role-view button.
 */
using UnityEngine;

public class RoleView : MonoBehaviour
{



    void Start()
    {

        VipControl.Instance.m_ButtRoleView = this.gameObject;
    }
    void OnClick()
    {
    }
}
