/*
 * Reads a user id from the parent popup's ManagePop, passes it to AdminTools.AddFriendId, then
 * hides that popup.
 */
using UnityEngine;

public class AddFriendWithId : MonoBehaviour {

    private int m_iFriend;

    public void SendAddFriendRequest()
    {
        m_iFriend = transform.parent.GetComponent<ManagePop>().GetUserId();
        AdminTools.Instance.AddFriendId(m_iFriend);
        transform.parent.gameObject.SetActive(false);
    }
}
