/*
 * Rejects the friend request of the linked row through FriendsController.
 */
using UnityEngine;

public class IgnoreFriendRequest : MonoBehaviour
{
    public ChangeTabButton ChangeTabBtn;
	public void IgnoreRequest()
    {
        FriendsController.Instance.RejectFriendRequest(ChangeTabBtn.m_iFriendsId);
    }
}
