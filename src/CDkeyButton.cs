/*
 * On click, sends the typed code to the server, but only when the local check passes.
 */
using UnityEngine;

public class CDkeyButton : MonoBehaviour
{
    void OnClick()
    {
			if (CDKeyWidget.Instance.LocalCheckInput())
			{
				CDKeyNet.Instance.SendMsg (CDKeyWidget.Instance.mInput.GetComponent<UIInput> ().value);
			}
    }
}
