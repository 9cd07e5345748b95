/*
 * Button handler that routes a click to ChangeToCloth's leave-page purchase check.
 */
using UnityEngine;

public class CloseCloth : MonoBehaviour {

    public void Click()
    {
        ChangeToCloth.Instance.CloseCloth();
    }
}
