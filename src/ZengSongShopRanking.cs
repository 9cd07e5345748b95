/*
 * Takes the parent HaoYouItem's user id and name once at Start; a click opens the present screen
 * for that user.
 */
using UnityEngine;
using MyNet;


public class ZengSongShopRanking : MonoBehaviour 
{
	public int PeopleId;
	public string PeopleName;
	void Start () 
	{
		PeopleId = transform.parent.GetComponent<HaoYouItem>().user_id;
		PeopleName = transform.parent.GetComponent<HaoYouItem>().m_name;
	}
	
    void Update () 
	{
	
	}

	void OnClick()
	{
		PresentData.Instance.ChangeToPresent(PeopleId,PeopleName);
	}

}
