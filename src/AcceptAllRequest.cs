/*
 * Forwards a button press to FriendsController to accept all pending friend requests.
 */
using UnityEngine;

public class AcceptAllRequest : MonoBehaviour {

	public void AcceptAllRequests()
	{
		FriendsController.Instance.AcceptAllFriendRequest();
	}
}
