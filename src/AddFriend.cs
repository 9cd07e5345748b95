/*
 * Sends a friend request for the friend id held by the linked row.
 */
using UnityEngine;

public class AddFriend : MonoBehaviour 
{
	public ChangeTabButton ChangeTabBtn;
	
	public void AskToAddFriend()
	{
		FriendsController.Instance.AddFriendRequest(ChangeTabBtn.m_iFriendsId);
	}
}
