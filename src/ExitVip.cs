/*
 * On click, sets every player model listed by LoadRole, and the LoadZuoJi model, to a 180-degree
 * local yaw, skipping any loader without an instance. NewPlayers must hold at least PlayerNum
 * entries.
 */
using UnityEngine;

public class ExitVip : MonoBehaviour
{

	private void OnClick () {
	    if (LoadRole.Instance != null)
	    {
	        var playerNum = LoadRole.Instance.PlayerNum;
	        for (int i = 0; i < playerNum; ++i)
	        {
	            GameObject player = LoadRole.Instance.NewPlayers[i];
	            player.transform.localRotation = Quaternion.Euler(0, 180, 0);
	        }
	    }

        if (LoadZuoJi.Instance != null)
        {
            GameObject zuoji = LoadZuoJi.Instance.Zuoji;
            zuoji.transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
	}
}
