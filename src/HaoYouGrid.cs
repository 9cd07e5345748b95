/*
 * Builds the friend ranking list. Start asks RankingConnect for the friend rank and shows a
 * loading indicator, and ReceiveFriendRank, registered only while enabled, rebuilds the grid from
 * the reply. Each complete array entry becomes a HaoYouItem prefab child whose rank is its array
 * index, and the first entry's rank field is passed to every row as the player's own position. The
 * HandOver flag makes Update lay out the grid once more on the next frame.
 */
using UnityEngine;
using MyNet;
using System.Collections.Generic;
using SimpleJSON;
//好友列表
public class HaoYouGrid : MonoBehaviour
{	public int  HaoyouUserID;
	public static  HaoYouGrid Instance;
	private GameObject m_Grid;
	public  bool HandOver=false;
	public Dictionary<int,int>firendsDict=new Dictionary<int, int>();
	/// <summary>
	/// The player's own rank, read from the first entry; it stays -1 when that entry has no rank
	/// field.
	/// </summary>
	private int SelfMingCi=-1;
	
	void OnEnable () { 
		MyNet.GameMsgHandler.Instance.AddCustomHandler ("gamelogic.rank.getFriendRank", ReceiveFriendRank);
	}
	void OnDisable(){
		MyNet.GameMsgHandler.Instance.RemoveCustomHandler ("gamelogic.rank.getFriendRank", ReceiveFriendRank);
	}
	void Awake(){
		Instance  = this;
		m_Grid = gameObject;
	}


	
	void Start () {
		RankingConnect.Instance.SendRankingMSG (GAME_RANK_TYPE.HaoYou_RANK_POINT);
		UIMgr.Instance.ShowNetLoading ();
	}
	
	
	private void ReceiveFriendRank(int cmd,JSONNode j)
	{
		//好友排行信息
				if(j.HasField("leftTime")){
					RankingParas.Instance.RankHaoYouLeftTime = j.GetField ("leftTime").n* 1000;
					RankingParas.Instance.ReqRankHaoYou = false;
				}
		
				if(j.HasField("array"))
				{
					ClearGridChildrens();
					JSONNode array= j.GetField ("array");
					if(array != null && array.type == typeof(JSONArray) && array.Count>0)//列表有数据接受
					{
							JSONNode[] itemInfo=	array.list.ToArray();
							///用排序的id设置item，
							for(int i=0;i<itemInfo.Length;i++)
							{
								// Entries missing any of these four fields are skipped, but their
								// index still counts, so rank is the array position rather than a
								// running count.
								if(itemInfo[i].HasField("user_id")&&itemInfo[i].HasField("avatar_id")&&itemInfo[i].HasField("max_score")&&itemInfo[i].HasField("praise")){
									int user_id=itemInfo[i].GetField("user_id").n;	
									HaoyouUserID=user_id;
									string nick_name=itemInfo[i].GetField("nick_name").str;
		
									int avatar_id=itemInfo[i].GetField("avatar_id").n;
									int max_score=itemInfo[i].GetField("max_score").n;
									int level=itemInfo[i].GetField("level").n;
									int praise=itemInfo[i].GetField("praise").n;
									int vip=0;
									if(itemInfo[i].HasField("vip")){
										vip=itemInfo[i].GetField("vip").n;
									}
									int rank=i;
									if(i==0&&itemInfo[i].HasField("rank"))//本人的名次
									{
										// This is read before setItem runs for index 0, so every
										// row built in this loop, the first included, receives it.
										SelfMingCi = itemInfo[i].GetField("rank").n;
									}		
									setItem(praise,user_id,vip,nick_name,max_score,avatar_id,level,rank);
								}
							}
						}
					if(array.Count==0)
					{
						RankingParas.Instance.HaoYouShow.SetActive(true);
					}
					// Destroyed children only disappear at frame end, so the Update pass
					// repositions again once they are gone.
					HandOver = true;
					m_Grid.GetComponent<UIGrid>().Reposition();
					UIMgr.Instance.HideNetLoading();
				}
			
	}
	
	public 	 bool isHandOver() {
		return HandOver;
	}

	private void setItem( int Dianzuan, int user_id, int vip, string name, int score,int head,int Level,int id)
	{
		RankingConnect.Instance.tagdianzan=2;
		GameObject go=GameObject.Instantiate(Resources.Load("UI/Ranking/HaoYouItem")) as GameObject;//barItem prefab
		go.GetComponent<HaoYouItem>().SetItem(Dianzuan,user_id,vip,name,score,head,Level,id,SelfMingCi);
		ExClass.AddChild(m_Grid,go);
		go.transform.localScale = new Vector3 (1, 1, 1);
	}
	
	private void ClearGridChildrens(){
		for(int i=0;i<m_Grid.transform.childCount;i++)
		{
			Transform childTrans = m_Grid.transform.GetChild(i);
			childTrans.gameObject.SetActive(false);
			// Destroy is deferred to frame end, so childCount stays fixed and the index loop
			// reaches every child; deactivating first hides each one immediately.
			GameObject.Destroy(childTrans.gameObject);
		}
	}
	
	void Update () {
		if(HandOver)
		{
			m_Grid.GetComponent<UIGrid>().Reposition();
			HandOver=false;
			return;
		}
	}
	
}
