/*
 * After the object is enabled, checks the socket client's state every 0.2 seconds: state 2 runs
 * LoginSucceed, state 3 runs LoginFailed, and any other value starts a new check.
 */
using UnityEngine;
using System.Collections;

public class ControlZhuce : MonoBehaviour {
	public GameObject ExceptionObj;	//异常状况
	
	public void LoginSucceed()	//登录成功的表现
	{
		GetComponent<HideSelf_ShowOther>().Show();
	}
	
	public void LoginFailed()
	{
		ExceptionObj.SetActive(true);
	}

	bool bGetResult = false;
	void OnEnable()
	{
		bGetResult = false;
		StartCoroutine (QueryResult());
	}

	IEnumerator QueryResult()
	{
		yield return new WaitForSeconds (0.2f);
		
		if(MyNet.SocketClient.Instance.m_nState == 2)
		{
			LoginSucceed();
			bGetResult=true;
		}
		else if(MyNet.SocketClient.Instance.m_nState == 3)
		{
			LoginFailed();
			bGetResult=true;
		}

		if(!bGetResult)
		{
			StartCoroutine(QueryResult());
		}
	}


}
