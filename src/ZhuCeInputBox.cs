/*
 * When OnZhuCe runs and the input label text is not empty, builds a MarsList from 0 and the text's
 * characters and sends it with CreateRole.
 */
using UnityEngine;

public class ZhuCeInputBox : MonoBehaviour
{

	private void Start ()
	{
	
	}

	private void OnZhuCe()
	{
        
		string name = GetComponent<UIInput>().label.text;
	    if (!string.IsNullOrEmpty(name))
	    {
	        MarsList list = new MarsList();
	        MyNet.SocketClient.Instance.GetGameSender().CreateRole((list + 0) + name.ToCharArray());
	    }
	}
}
