/*
 * Builds the charm ranking list. Start requests it and shows a loading indicator, and
 * ReceiveMeiLiRank, registered only while enabled, clears the grid, keys the reply by rank and
 * creates a MeiLiItem row for each complete entry in ascending rank order. Along the way it loads
 * the saved id list from RankXML into RankingConnect and writes it back. The HandOver flag gives a
 * second layout pass in Update.
 */
using UnityEngine;
using MyNet;
using System.Collections.Generic;
using SimpleJSON;
//魅力排行
public class MeiLiGrid : MonoBehaviour 
{
	public static MeiLiGrid Instance;
	private GameObject m_Grid;
	public  bool HandOver=false;
	private int SelfMingCi=-1;
	
	void OnEnable () { 
		MyNet.GameMsgHandler.Instance.AddCustomHandler ("gamelogic.rank.getMeiLiRank", ReceiveMeiLiRank);
	}
	void OnDisable(){
		MyNet.GameMsgHandler.Instance.RemoveCustomHandler ("gamelogic.rank.getMeiLiRank", ReceiveMeiLiRank);
	}
	void Awake(){
		Instance  = this;
		m_Grid = gameObject;
	}
	
	
	void Start () {
		RankingConnect.Instance.SendRankingMSG (GAME_RANK_TYPE.MeiLi_RANK_POINT);
		UIMgr.Instance.ShowNetLoading ();
	}
	
	private void ReceiveMeiLiRank(int cmd,JSONNode j)
	{
				// Entries are collected by rank so that rows are built in rank order, whatever
				// order the array arrives in.
				Dictionary<int,JSONNode> dict=new Dictionary<int, JSONNode>();
				//魅力排行信息
				if(j.HasField("leftTime")){
					RankingParas.Instance.RankMeiLiLeftTime = j.GetField ("leftTime").n* 1000;
					RankingParas.Instance.ReqRankMeiLi = false;
				}
		
				if(j.HasField("array"))
				{
					ClearGridChildrens();
					JSONNode array= j.GetField ("array");
					if(array != null && array.type == typeof(JSONArray) && array.Count>0)//列表有数据接受
					{
							///用排序的id设置item，
							RankXML.Instance.CheckDataFromLocal();
							RankingConnect.Instance.m_ListMeiLiIds = RankXML.Instance.ReadFromXml();
							// A null read is replaced with an empty list before it is written back
							// below.
							if(RankingConnect.Instance.m_ListMeiLiIds == null){
								RankingConnect.Instance.m_ListMeiLiIds = new List<MeiLiItemIDs>();
							}
							JSONNode[] itemInfo = array.list.ToArray();
							// The first element is stored under key 0 as the player's own entry.
							// Later elements go under their rank field and are dropped if they
							// have none, and a repeated rank makes Dictionary.Add throw.
							dict.Add (0,itemInfo[0]);
							for(int i=1;i<itemInfo.Length;i++)
							{
								if(itemInfo[i].HasField("rank"))
								{
									int rank=itemInfo[i].GetField ("rank").n;
									dict.Add(rank,itemInfo[i]);
								}
							}
						}
					HandOver = true;
					// Rows are created after this point, so the Update pass on the next frame is
					// what lays them out.
					m_Grid.GetComponent<UIGrid>().Reposition();
					RankXML.Instance.WriteMeiLiItems(RankingConnect.Instance.m_ListMeiLiIds);
					UIMgr.Instance.HideNetLoading();
				}
		
				List<int> rankKeys = new List<int>(dict.Keys);
				// Key 0 sorts first, so SelfMingCi is set before any other row is created; for
				// example, keys {0, 3, 1} build rows 0, 1 and 3.
				rankKeys.Sort();
				foreach(int r in rankKeys)
				{
					JSONNode itemInfo = dict[r];
					// i_accept_num becomes the row's score, and praise becomes its send flag.
					if(itemInfo.HasField("user_id")&&itemInfo.HasField("avatar_id")&&itemInfo.HasField("level")){
						int user_id=itemInfo.GetField("user_id").n;
						string nick_name=itemInfo.GetField("nick_name").str;
						int avatar_id=itemInfo.GetField("avatar_id").n;
						int i_accept_num=itemInfo.GetField("i_accept_num").n;
						int level=itemInfo.GetField("level").n;
						int praise=itemInfo.GetField("praise").n;
						int vip=0;
						if(itemInfo.HasField("vip")){
							vip=itemInfo.GetField("vip").n;
						}
						
						int rank=r;
						if(r==0&&itemInfo.HasField("rank"))//本人的名次
						{
							SelfMingCi = itemInfo.GetField("rank").n;
						}		
						setItem(praise,user_id,vip,nick_name,i_accept_num,avatar_id,rank,level);
					}
				}
	}
	
	public 	 bool isHandOver() {
		return HandOver;
	}
	private void setItem(int meiliDianZuan, int  user_id,int vip,string name,int score,int head,int id,int meilevel)
	{
		RankingConnect.Instance.tagdianzan=1;
		GameObject go=GameObject.Instantiate(Resources.Load("UI/Ranking/MeiLiItem")) as GameObject;//barItem prefab
		go.GetComponent<MeiLiItem>().SetItem(meiliDianZuan,user_id,vip,name,score,head,id,meilevel,SelfMingCi);
		ExClass.AddChild(m_Grid,go);
		go.transform.localScale = new Vector3 (1, 1, 1);
	}
	
	private void ClearGridChildrens(){
		for(int i=0;i<m_Grid.transform.childCount;i++)
		{
			Transform childTrans = m_Grid.transform.GetChild(i);
			childTrans.gameObject.SetActive(false);
			Destroy(childTrans.gameObject);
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
