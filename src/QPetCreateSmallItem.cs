/*
 * Fills a container with up to hang × lie small pet items and appends each to
 * QPetData.mPetObjLists. Items are laid out from local (-245, 110) in steps of 150 across and 140
 * down.
 */
using System;
using UnityEngine;
/// <summary>
/// 创造小宠物表格
/// </summary>
internal class QPetCreateSmallItem : MonoBehaviour {
	private GameObject m_obj;
	private int hang = 3;
	private int lie = 3;

	private int m_YDis = 140;
	private int m_XDis = 150;



	[ContextMenu("Start")]
	void Start() {
	}


	public void CreateSmallItem(GameObject _BigItem, int hang, int lie)
    {
		int startx = -245;
		int starty = 110;
		for(int i=0;i < hang; i++){
			for(int j=0;j < lie; j++){
				// Stops the row once the list holds as many objects as there are pets; the break
				// leaves only the inner loop.
				if(QPetData.Instance.mPetObjLists.Count >= QPetData.Instance.mDictPetTableOrders.Count){
					break;
				}
				//  创造出来一个小物体
				GameObject _pNewObject = Instantiate( Resources.Load("UI/JiaoSeAll/SmallPetItem") ) as GameObject;
				//父对象 是大按钮
				ExClass.AddChild(_BigItem,_pNewObject);
                if (i % 1 == 0)
                {
					int ydis = starty - i * m_YDis;
					// Example: row 0, column 2 lands at (55, 110).
					_pNewObject.transform.localPosition = new Vector3(startx + j * m_XDis, ydis, 0);
				}
				_pNewObject.transform.localScale = new Vector3(1,1,1);
				_pNewObject.transform.parent = transform;

				QPetData.Instance.mPetObjLists.Add(_pNewObject);
			}
		}

    }

}
