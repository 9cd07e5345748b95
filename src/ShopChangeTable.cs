/*
 * Shop tab button for the gold and diamond tabs. Awake picks each tab's pressed and unpressed
 * sprite names and its index, and only the gold tab starts chosen. Pressing an unchosen tab marks
 * it chosen, switches it to its pressed sprite and tells the background's ShopParas to show that
 * index. RevertScale clears the chosen state.
 */
using UnityEngine;

public class ShopChangeTable : MonoBehaviour {

	[HideInInspector]public int iShowingIndex;
	public ShopTabType m_type;
	/// <summary>  更换背景图片 会在此位置换成影偶界面的背景or换成装饰界面的背景。  </summary>
	public GameObject background;

	private bool m_bChosen;
	private int iIndex;
	private string PressSpriteName;
	private string UpSpriteName;

	void Awake()
	{
		// Any other m_type leaves both sprite names null, iIndex 0 and m_bChosen false.
		switch (m_type) {
		case ShopTabType.JinBiTab:
			PressSpriteName = "fra_jinbishangcheng_01";
			UpSpriteName = "fra_jinbishangchengbukedianji_01";
			iIndex = 0;
			m_bChosen = true;
			break;
		case ShopTabType.ZhuanShiTab:
			PressSpriteName = "fra_zuanshishangcheng_01";
			UpSpriteName = "fra_zuanshishangchengbukedianji_01";
			iIndex = 1;
			m_bChosen = false;
			break;
		default:
			break;
		}
	}
	//点击时会调用此函数
	void PressDown()
	{
		// Pressing the tab that is already chosen does nothing, so HideAndShowBtn is not called
		// again.
		if(m_bChosen)
		{
			return ;
		}
		m_bChosen = true;
		GetComponent<UIButton>().normalSprite = PressSpriteName;

		#region 更换背景等等

		background.GetComponent<ShopParas>().HideAndShowBtn(iIndex);

		#endregion
	

	}
	// by默认的第一个界面是将金币转为底色的
	public void FirstEnterPressDown() {
		// Unlike PressDown, this skips the already-chosen check. It is needed because the gold tab
		// starts with m_bChosen already true.
		m_bChosen = true;
		GetComponent<UIButton>().normalSprite = PressSpriteName;
		
		#region 更换背景等等
		
		background.GetComponent<ShopParas>().HideAndShowBtn(iIndex);
		
		#endregion
		
		
	}
	//恢复原来的状态
	public void RevertScale()
	{
		// Only a chosen tab is reverted. This swaps in UpSpriteName and lets a later PressDown act
		// again.
		if(m_bChosen == false)
		{
			return ;
		}
		GetComponent<UIButton>().normalSprite = UpSpriteName;
		m_bChosen = false;
	}
	
}
