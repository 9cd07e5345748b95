/*
 * A tab that selects itself on Start when its index matches the tab requested through
 * GameMessageMgr, then clears that request. Selecting swaps its sprite, calls HideAndShowBtn on
 * the background's FriendsPara and resets the slider; RevertScale restores the idle sprite.
 */
using UnityEngine;

public class ClickTab : MonoBehaviour
{
	public bool m_bChosen;
	public string ChosenSpriteName;
	public string IdleSpriteName;
	public int iIndex;
	public GameObject background;
	
	void Start()
	{
		if(GameMessageMgr.Instance.rankAndfriendSet)
		{
			GameMessageMgr.Instance._friendUITabIndex = 1;
			GameMessageMgr.Instance.friendToranking = true;
		}
		if(GameMessageMgr.Instance._friendUITabIndex == iIndex)
		{
			PressDown();
		}
		// Each tab clears the shared index after its check, so tabs starting later see 0 unless
		// rankAndfriendSet sets 1 again.
		GameMessageMgr.Instance._friendUITabIndex = 0;
	}
	
	public void PressDown()
	{
		if(m_bChosen)
			return;
		
		m_bChosen = true;
		GetComponent<UIButton>().normalSprite = ChosenSpriteName;
		background.GetComponent<FriendsPara>().HideAndShowBtn(iIndex);
        background.transform.FindChild("Slider").GetComponent<UISlider>().value = 0;
	}
	public void RevertScale()
	{
		if (!m_bChosen)
		{
			return;
		}
		GetComponent<UIButton>().normalSprite = IdleSpriteName;
        m_bChosen = false;
	}
}
