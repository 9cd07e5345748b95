/*
 * Keeps one shop panel visible at a time. Tab and ScrollView are parallel arrays that share one
 * index.
 */
using UnityEngine;

public class ShopParas : MonoBehaviour 
{
	// 当前正在显示的界面.
	[HideInInspector]
	public int iShowingIndex=0;
	
	// 要显示的标签.
	public GameObject[] Tab;  
	// 对应的导航面板.
	public GameObject[] ScrollView;
	
	// 隐藏非正在显示的界面.
	public void HideAndShowBtn(int iChangingIndex)
	{ 
		// Re-selecting the current index skips the scale revert and leaves its panel shown.
		if(iShowingIndex != iChangingIndex)
		{
			GameObject tmpTabOld = Tab[iShowingIndex]; 
			tmpTabOld.GetComponent<ShopChangeTable>().RevertScale();
		}
		ScrollView[(int)iShowingIndex].SetActive(false);  
		ScrollView[(int)iChangingIndex].SetActive(true); 
		iShowingIndex = iChangingIndex;
	}
}
