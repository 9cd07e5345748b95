/*
 * Runs a refresh button with a cooldown. FreshRecommend asks FriendsController for new
 * recommendations, sets CheckEnv's shared flag and a counter of 10, and calls
 * CheckEnv.StarHuanyipi. Each frame, Update copies that shared state onto the button: while the
 * flag is set it shows the counter and disables the button, and once the flag clears it restores
 * the button. The counter is only displayed here, and because the state lives in CheckEnv, a newly
 * created instance also shows a cooldown that is still running.
 */
using UnityEngine;

public class FreshRecommendMessage : MonoBehaviour {
	
	private UILabel Daojishi;
	private GameObject DaojishiG;
	private UIButton Btn;
	private GameObject change;
	public float m_fDelay = 0.5f;
	private bool m_bReady = true;
	void Start () 
	{
		Daojishi = this.transform.FindChild("fresh/daojishi").gameObject.GetComponent<UILabel>();
		DaojishiG = this.transform.FindChild("fresh/daojishi").gameObject;
		Btn = this.transform.FindChild("fresh").gameObject.GetComponent<UIButton>();
		change = this.transform.FindChild("fresh/Sprite").gameObject;
	}

	
	public void FreshRecommend()
	{
		FriendsController.Instance.FreshRecommendData();
		CheckEnv.Instance.m_Huanyipi = true;
		StarDaojishi();
	}
	
	private void ResetDaojishi()
	{
		// Acts only once CheckEnv has cleared the flag.
		if(!CheckEnv.Instance.m_Huanyipi)
		{
			Btn.isEnabled = true;
			change.SetActive(true);
			Daojishi.gameObject.SetActive(false);
			CheckEnv.Instance.m_Huanyipi = false;
		}
	}
	
	private void StarDaojishi()
	{
		CheckEnv.Instance.m_Huanyipi_daojishi = 10;
		CheckEnv.Instance.m_Huanyipi = true;
		Daojishi.text = CheckEnv.Instance.m_Huanyipi_daojishi.ToString();
		change.SetActive(false);
		Daojishi.gameObject.SetActive(true);
		Btn.isEnabled = false;
		CheckEnv.Instance.StarHuanyipi();
	}
	void Update()
	{
		if(CheckEnv.Instance.m_Huanyipi)
		{
			change.SetActive(false);
			Daojishi.text = CheckEnv.Instance.m_Huanyipi_daojishi.ToString();
			Daojishi.gameObject.SetActive(true);
			Btn.isEnabled = false;
		}
		else
		{
			ResetDaojishi();
		}
	}
}
