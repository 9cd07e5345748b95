/*
 * Start button handler: when TaskManage.g_bChallenge is set it shows ChallengObj instead of
 * calling OnStartGame.
 */
using UnityEngine;

public class StartFromTask : MonoBehaviour {
    public GameObject ChallengObj;
    public void StartTask()
    {
        if (TaskManage.g_bChallenge)
        {
            ChallengObj.SetActive(true);
        }
        else
        {
            MainPlayerController.Instance.OnStartGame();
        }
    }
}
