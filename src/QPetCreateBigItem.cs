/*
 * Builds the pet grid and binds pet data to it. Start creates container items, and these create
 * the small items into QPetData.mPetObjLists. Start then repositions the grid and pairs each table
 * entry, in dictionary order, with the list entry at the same index. UpdatePet repeats that
 * binding later without touching the selection. Awake publishes Instance so other code can call
 * UpdatePet.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 宠物大按钮产生
/// </summary>
internal class QPetCreateBigItem : MonoBehaviour {
	public static QPetCreateBigItem Instance;
    private GameObject m_obj;

    private int m_pToTalNum;


    [ContextMenu("Start")]
    void Awake() {
		Instance = this;
    }
    void Start() {
		m_obj = gameObject;
		m_pToTalNum = QPetData.Instance.mDictPetTableOrders.Count;
		// A container is created only at i = 0, 100, 200 and so on; with 7 pets only i = 0
		// qualifies, and its one row of up to 100 gets the 7 items the list cap allows.
		for(int i=0;i<m_pToTalNum;i++){
			if(i % 100 == 0){
				//创建一个BigPetItem
				GameObject _pNewObject = Instantiate( Resources.Load("UI/JiaoSeAll/BigPetItem") ) as GameObject;
				//新创建的物体挂到obj.trans上
				ExClass.AddChild(m_obj,_pNewObject);
				_pNewObject.transform.localScale = new Vector3(1,1,1);
				_pNewObject.transform.parent = transform;
				//在BigPetItem上面创建小PetItem
				QPetCreateSmallItem _pCreateSimallItem = _pNewObject.transform.GetComponent<QPetCreateSmallItem>();
				if(_pCreateSimallItem){
					_pCreateSimallItem.CreateSmallItem(_pCreateSimallItem.gameObject,1,100);
				}
			}
            
           
        }
		UIGrid _pUIGrid = m_obj.transform.GetComponent<UIGrid>();
		if(_pUIGrid){
			_pUIGrid.Reposition();
		}

		SetPetItemInfo();
    }

    
	
	
	
    void SetPetItemInfo()
    {
		//设置Item的信息
		
		int i=0;
		// The list must hold at least as many objects as there are table entries, since i indexes
		// it directly.
		foreach (KeyValuePair<int, ALLGameTables.PetTable> kvp in QPetData.Instance.mDictPetTableOrders) {
			if(QPetData.Instance.mPetObjLists[i] != null){
				QPetSmallItem pSmallItem;
				pSmallItem = QPetData.Instance.mPetObjLists[i].GetComponent<QPetSmallItem>();
				if(pSmallItem){
					QPetSmallItemData pSmallItemData = new QPetSmallItemData();
					pSmallItemData.mTable = kvp.Value;
					pSmallItem.SetItemData(pSmallItemData);
					pSmallItem.SetIndex(i);
                    // A level above 0 marks the pet as held, so its item is unlocked.
                    if(pSmallItem.GetPetLevel() > 0){
						pSmallItem.SetUnLock();
                    }
					pSmallItem.SetUIInfo();
                    QPetCtrl.m_pInstance.SetUseOrUnUse(pSmallItem);
				}
			}
			i++;
		}

		//设置默认显示
		QPetSmallItem pDefaultObject = QPetData.Instance.mPetObjLists[0].GetComponent<QPetSmallItem>();
        pDefaultObject.FirstSetSelected();
        QPetCtrl.m_pInstance.SetInfo(pDefaultObject);
    }

    /// <summary>
    /// 更新宠物列表
    /// </summary>
    public void UpdatePet()
    {
        int i = 0;
        foreach (KeyValuePair<int, ALLGameTables.PetTable> kvp in QPetData.Instance.mDictPetTableOrders)
        {
            if (QPetData.Instance.mPetObjLists[i] != null)
            {
                QPetSmallItem pSmallItem;
                pSmallItem = QPetData.Instance.mPetObjLists[i].GetComponent<QPetSmallItem>();
                if (pSmallItem)
                {
                    QPetSmallItemData pSmallItemData = new QPetSmallItemData();
                    pSmallItemData.mTable = kvp.Value;
                    pSmallItem.SetItemData(pSmallItemData);
                    pSmallItem.SetIndex(i);
                    if (pSmallItem.GetPetLevel() > 0)
                    {
                        pSmallItem.SetUnLock();
                    }
                    pSmallItem.SetUIInfo();
                    QPetCtrl.m_pInstance.SetUseOrUnUse(pSmallItem);
                }
            }
            i++;
        }
    }
}
