/*
 * Resumes play through Helper.OnContinueGame, but only while AdminTools reports APPSTATUS.GAMING.
 */
using UnityEngine;

public class ContinueGame : MonoBehaviour {

    public void ContinueToStart()
    {
        if (AdminTools.Instance.GetGameStatus() == APPSTATUS.GAMING)
        {
            Helper.OnContinueGame();
        }
    }
}
