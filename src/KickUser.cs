/*
 * Kicks the user whose id the parent ManagePop popup holds, then hides that popup.
 */
using UnityEngine;

public class KickUser : MonoBehaviour
{
    private int m_iFriend;

    public void KickUserById()
    {
        // The id is read at click time, so it matches whichever user the popup was opened for.
        m_iFriend = transform.parent.GetComponent<ManagePop>().GetUserId();

        AdminTools.Instance.KickUserById(m_iFriend);

        transform.parent.gameObject.SetActive(false);
    }

}
