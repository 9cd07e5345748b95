/*
 * Copies the parent HaoYouItem's user id, name and avatar once at Start; a click opens a chat
 * dialog with that user.
 */
using UnityEngine;

public class RankingXiaoZhiTiao : MonoBehaviour 
{
	public int PeopleId;
	public string PeopleName;
	public int avatar_id;
	void Start () 
	{
		PeopleId = transform.parent.GetComponent<HaoYouItem>().user_id;
		PeopleName = transform.parent.GetComponent<HaoYouItem>().m_name;
		avatar_id = transform.parent.GetComponent<HaoYouItem>().head;
	}
	
    void Update () 
	{
	
	}

	void OnClick()
	{
		ChatData.Instance().ChangeToDialog(PeopleId,PeopleName,avatar_id);
	}
}
