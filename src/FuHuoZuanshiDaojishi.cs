/*
 * Runs a short revive countdown. ShowInfo sets a deadline and starts two repeating invokes: one
 * sets a digit sprite each second, and the other drains a fill sprite every tenth of a second.
 * When the deadline passes, the game goes to settlement, and DissInvoke stops both invokes.
 */
using UnityEngine;
using System;

public class FuHuoZuanshiDaojishi : MonoBehaviour {
	public static FuHuoZuanshiDaojishi instance;
	public   UILabel lbTime;
	public   UISprite leftSpt;
	public   UILabel lbFen; 
	public   UISprite ImgTime; 
	private System.DateTime Dtime;
	private bool bShowLeft = false;

	private int lefttime=6;
	// Use this for initialization
	void Awake () { 
		instance = this;
	}
	void Start () {
	 
		ShowInfo();

	}
	
	// Update is called once per frame
	void Update () {
		 
	}

	public void ShowInfo()
	{
		InvokeRepeating("ShowTimeLeft",1,1);
		InvokeRepeating("ShowSpriteLeft",1,0.1f);
		// With lefttime at 6, the deadline is five seconds away.
		Dtime=System.DateTime.UtcNow.AddSeconds(lefttime-1);
	}
	/// <summary>
	/// 显示到时间的剩余时间  : 直接反映到界面上
	/// </summary>
	public void ShowTimeLeft()
	{
		TimeSpan left = Dtime-DateTime.UtcNow;
		// Convert.ToInt32 rounds to the nearest whole number, so 3.6 s left shows Wuj_text_04.
		int n = Convert.ToInt32(left.TotalSeconds);
		if(left.TotalSeconds > 1f)
		{
			ImgTime.spriteName="Wuj_text_0"+n.ToString();
		}else{
			ImgTime.spriteName="Wuj_text_01";
			Helper.OnJieSuan ();
			CancelInvoke("ShowTimeLeft");
		}
	}

	/// <summary>
	/// 解决关闭UI后时间持续调用 
	/// </summary>
	public  void  DissInvoke()
	{   
		CancelInvoke("ShowTimeLeft");
		CancelInvoke("ShowSpriteLeft");
	}

	void ShowSpriteLeft()
	{
		TimeSpan left = Dtime-DateTime.UtcNow;
		if(left.TotalSeconds>0)
		{
			// About 4 s left at the first tick gives 4/6 ≈ 0.67.
			leftSpt.fillAmount = (float)left.TotalSeconds/lefttime;
		}else{
			leftSpt.fillAmount = 0;
			// Unity's null check is true for a destroyed component.
			if(this == null)
			{
				return;
			}
			CancelInvoke("ShowSpriteLeft");
		}
	}
	public Transform Find(string path,Transform parentTran = null)
	{
		if(parentTran == null)
		{
			parentTran = transform;
		}
		return parentTran.FindChild(path);
	}
	public T Find<T>(string path,Transform parentTran = null)where T:MonoBehaviour
	{
		Transform tran = Find(path,parentTran);
		if(tran != null)
		{
			return tran.GetComponent<T>();
		}
		return null;
	}
}
