/*
 * Shows the best score from ScoreMgr in the first child UILabel, refreshed each time the object is
 * enabled and again at Start.
 */
using UnityEngine;
//大厅显示排行榜
public class RankDaTingShow : MonoBehaviour {

	/// <summary>
	/// 大厅显示最高得分
	/// </summary>
	private UILabel m_pLable;
	void Awake()
	{
		m_pLable = GetComponentInChildren<UILabel>();
	}
	
	void OnEnable()
	{
		int maxScore = ScoreMgr.Instance.GetMaxScore();
		if(m_pLable!=null)
		{
			m_pLable.text = maxScore.ToString();
		}
	}
	void Start()
	{
		int maxScore = ScoreMgr.Instance.GetMaxScore();
		if(m_pLable!=null)
		{
			m_pLable.text = maxScore.ToString();
		}
	}
}
