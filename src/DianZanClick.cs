/*
 * On click, records a praise statistic, sends a praise request for item's user and hides this
 * button.
 */
using UnityEngine;
using SimpleJSON;
using MyNet;




public class DianZanClick : MonoBehaviour {
	public MeiLiItem item;
	private void OnClick(){
		GameDataStatistics.Intance.RankingDianzuanData ();
		RankingConnect.Instance.SendDianZanMsg(item,item.user_id);
		gameObject.SetActive (false);

	}
}
