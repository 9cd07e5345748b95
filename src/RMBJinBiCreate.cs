/*
 * Builds the gold-coin recharge grid when the object starts. It loads one prefab per row of the
 * ordered table and places them three to a row. Each item's ShopMoneyItem then receives that row's
 * fields.
 */
using UnityEngine;
using System.Collections.Generic;
using ALLGameTables;

public class RMBJinBiCreate : MonoBehaviour 
{
	GameObject m_obj;
	//表存下来的东西
	private Dictionary<int, ShopTable> L_DesPlay;
	
	int m_YDis = 240;
	int m_XDis = 200;
	
	[ContextMenu("Start")]
	// Use this for initialization
	void Start () 
	{
		m_obj = this.gameObject;

		L_DesPlay = new Dictionary<int, ShopTable>();
		//initialize this table
		L_DesPlay = ReadAllTables.Instance.L_RMBJinBiTableOrder;
		//找到每一个的space
		int baseleftpadding = -183;
		// Layout trace: item i sits at x = -183 + column*200 and y = 160 - row*240. For example, i
		// = 4 is in row 1, column 1, so it is placed at (17, -80).
		int basetoppadding = 160;
		int Hdis = 0;
		int Wdis = 0;
		for(int i = 0; i < L_DesPlay.Count; i ++)
		{
			//new item from resources
			GameObject _newUIItem4 = (GameObject)Instantiate(Resources.Load("UI/Shop/chongzhiitem"));
			ExClass.AddChild(m_obj,_newUIItem4);
			
			int newtp= basetoppadding - Hdis*m_YDis;
			_newUIItem4.transform.localPosition = new Vector3(baseleftpadding+Wdis*m_XDis, newtp, 0);
			_newUIItem4.transform.localScale = new Vector3(1, 1, 1);
			_newUIItem4.transform.parent = this.transform;

			int _hot = i+1;
			// The table is read with keys 1 to Count, so its keys must run from 1 with no gaps. A
			// missing key throws instead of skipping the item.
			int _id = L_DesPlay[_hot].ID;
			int _quantity = L_DesPlay[_hot].Quantity;
			int _price = L_DesPlay[_hot].Price;
			int _catagory = L_DesPlay[_hot].Category;
			int Hot = L_DesPlay[_hot].Hot;
			// The 1-based position _hot is passed as num, separately from the row's own Hot value.
			SetShow(_newUIItem4, Hot, _hot, _id, _quantity, _price, _catagory);
			// Every third item (i = 2, 5, 8…) moves to the next row and resets the column to 0.
			if((i+1)%3==0)
			{
				Hdis++;
				Wdis=0;
			}
			else
			{
				Wdis++;
			}
		}
	}
	
	void SetShow(GameObject _item, int Hot, int num, int ID, int Quantity, int Price, int Category)
	{
		ShopMoneyItem sitem = _item.GetComponentInChildren<ShopMoneyItem>();
		sitem.SetItem(Hot, num, ID, Quantity, Price,Category);
	}

}
