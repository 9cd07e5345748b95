/*
 * A click starts an AI challenge against the parent ScoreItem's user, if one exists.
 */
using UnityEngine;

public class ScoreTiaoZhan : MonoBehaviour 
{
	private ScoreItem item;
	// Use this for initialization
	void Start () {
		item = GetComponentInParent<ScoreItem>();
	}
	
	void OnClick () {
		if(item != null)
		{
			int id = item.user_id;
			Helper.StartAIChallange(id);
		}
	}
}
