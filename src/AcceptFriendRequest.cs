/*
 * Accepts the friend request for the friend id held by the linked row.
 */
using UnityEngine;

public class AcceptFriendRequest : MonoBehaviour 
{
	public ChangeTabButton ChangeTabBtn;
	
	public void AcceptRequest()
	{
		FriendsController.Instance.AcceptFriendRequest(ChangeTabBtn.m_iFriendsId);
	}
}
