/*
 * Clicking this object asks the game message handler to reconnect.
 */
using UnityEngine;

public class UITimeOut : MonoBehaviour
{
		void OnClick ()
		{
				MyNet.GameMsgHandler.Instance.ReConnect ();
		}
}
