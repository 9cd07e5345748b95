/*
 * A button action that asks AdminTools to remove the friend id held by the linked ChangeTabButton
 * from the blacklist.
 */
using UnityEngine;

public class RemoveBlackRelation : MonoBehaviour 
{
    public ChangeTabButton ChangeTabBtn;
    public void RemoveBlack()
    {
        AdminTools.Instance.RemoveFromBlackList(ChangeTabBtn.m_iFriendsId);
    }
}
