/*
 * Builds the vehicle grid once and fills every tile from the ordered car table. Awake records the
 * entry count. Start creates a page for each hundred entries, has the page's FlyCreateSmallItem
 * spawn tiles, repositions the UIGrid, then binds data. Tiles pair with entries by position: the
 * n-th entry of FlyData.mDictCarTableOrders goes to the n-th object in FlyData.mFlyObjLists. After
 * binding, the first tile fills the info panel and is selected. UpdateFly repeats the binding and
 * leaves the selection alone.
 */
using UnityEngine;
using System.Collections.Generic;

class FlyCreateBigItem : MonoBehaviour 
{
    public static FlyCreateBigItem Instance;
    GameObject m_obj;
    int m_pToTalNum;

    private void Awake()
    {
        Instance = this;
        m_obj = transform.gameObject;
        // Counted in Awake, so Start builds tiles for the entries present at that moment.
        m_pToTalNum = FlyData.mDictCarTableOrders.Count; 
    }
	// Use this for initialization
	void Start () 
    {
        m_obj = this.gameObject;
        for (int i = 0; i < m_pToTalNum; i++)
          {
              // One page per hundred entries: 250 entries create pages at i = 0, 100 and 200.
              if (i % 100 == 0)
              {
                  GameObject BigItem = Instantiate(Resources.Load("UI/JiaoSeAll/BigFlyItem")) as GameObject;
                  ExClass.AddChild(m_obj, BigItem);
                  BigItem.transform.localScale = new Vector3(1, 1, 1);

                  BigItem.transform.parent = transform;
                  // Asks for one row of the page's hundred; the cap on the shared
                  // FlyData.mFlyObjLists inside CreateSmallItem ends tile creation on the last page.
                  FlyCreateSmallItem creteFlyBigItem = BigItem.transform.GetComponent<FlyCreateSmallItem>();

                  if (creteFlyBigItem)
                  {
                     //------------------spwan 迭代数--------------
                      creteFlyBigItem.CreateSmallItem(creteFlyBigItem.gameObject, 1, 100);
                  }
              }
          }
        UIGrid grid = m_obj.transform.GetComponent<UIGrid>();
        if (grid)
        {
            grid.Reposition();
        }

        SetFlyItemInfo();
	}

    void SetFlyItemInfo()
    {
        int i = 0;
        // i advances even for a null slot, keeping entry n paired with object n.
        foreach (KeyValuePair<int, ALLGameTables.CarTable> keyvalue in FlyData.mDictCarTableOrders)
        {
            if (FlyData.mFlyObjLists[i] != null)
            {
                FlySmallItem flySmallItem = FlyData.mFlyObjLists[i].GetComponent<FlySmallItem>();
                if (flySmallItem)
                {
                    FlySmallItemData smallItemData = new FlySmallItemData();
                    smallItemData.mTable = keyvalue.Value;
                    flySmallItem.SetItemData(smallItemData);
                    flySmallItem.SetIndex(i);
                    if (flySmallItem.GetFlyLevel() > 0)
                    {
                        smallItemData.m_pLock = true;
                    }
                    flySmallItem.SetUIInfo();

                    FlyCtrl.Instance.SetUseOrUnUse(flySmallItem);
                }
            }
            i++;
        }

        // Slot 0 must exist: the first tile fills the name, price and skill panel and is drawn as
        // selected.
        FlySmallItem item = FlyData.mFlyObjLists[0].GetComponent<FlySmallItem>();
        FlyCtrl.Instance.SetInfo(item);
        item.FirstSelected();
    }

    /// <summary>
    /// Repeats the tile binding of SetFlyItemInfo but does not touch the info panel or the
    /// selection.
    /// </summary>
    public void UpdateFly()
    {
        int i = 0;
        foreach (KeyValuePair<int, ALLGameTables.CarTable> keyvalue in FlyData.mDictCarTableOrders)
        {
            if (FlyData.mFlyObjLists[i] != null)
            {
                FlySmallItem flySmallItem = FlyData.mFlyObjLists[i].GetComponent<FlySmallItem>();
                if (flySmallItem)
                {
                    FlySmallItemData smallItemData = new FlySmallItemData();
                    smallItemData.mTable = keyvalue.Value;
                    flySmallItem.SetItemData(smallItemData);
                    flySmallItem.SetIndex(i);
                    if (flySmallItem.GetFlyLevel()>0)
                    {
                        smallItemData.m_pLock = true;
                    }
                    flySmallItem.SetUIInfo();

                    FlyCtrl.Instance.SetUseOrUnUse(flySmallItem);
                }
            }
            i++;
        }
    }
}
