/*
 * Drives one shop entry's display and purchase click. Each setter stores its value and, when the
 * matching sprite or label is assigned, updates it at once. A click asks the ShopDouDou component
 * on the shop root to open a purchase confirmation, unless the entry is already marked bought.
 * Holding a press shows the description object, and releasing hides it.
 */
using UnityEngine;

public class DDShopItem : MonoBehaviour {
	
	public UISprite				_iconSprite;
	public UILabel				_doudouNumShow;
	public UILabel				_display;
	public UILabel				_itemName;
	
	public GameObject 			_disObj;
	public GameObject 			_ddIcon;
	
	private int 					_itemID;
	private int 					_doudouNum;
	private string				_atlasName;
	private string				_iconName;
	private string				_name;
	private string				_dis;
	
	private int					_id;
	/// <summary>
	/// Must be set through setShopRoot before the first click on an unbought item, because OnClick
	/// reads its ShopDouDou component without a null check.
	/// </summary>
	private GameObject 			_shopRoot;
	private bool				_hasBuy;
	
	public void setID(int id)
	{
		_id = id;
	}
	
	public int getID()
	{
		return _id;
	}
	
	public void setItemID(int id)
	{
		_itemID = id;
	}
	
	public void setAtlasName(string str)
	{
		_atlasName = str;
		if(_iconSprite)
		{			
			Helper.SetAtals(_atlasName,_iconSprite);
		}
	}
	
	public void setIconName(string str)
	{
		_iconName = str;
		if(_iconSprite)
		{
			_iconSprite.spriteName = _iconName;
		}
	}
	
	public void setDouDouNum(int num)
	{
		_doudouNum = num;
		
		if(_doudouNumShow)
		{
			_doudouNumShow.text = _doudouNum.ToString();
		}
	}
	
	/// <summary>
	/// Overwrites the price label with the given text and hides the currency icon. Setting _hasBuy
	/// makes every later OnClick do nothing.
	/// </summary>
	public void setHasBuy(string str)
	{
		if(_doudouNumShow)
		{
			_doudouNumShow.text = str;
		}
		_hasBuy = true;
		if(_ddIcon.activeSelf)
		{
			_ddIcon.SetActive(false);
		}
	}
	
	public void setDisplay(string str)
	{
		_dis = str;
		if(_display)
		{
			_display.text = _dis.ToString();
		}
	}
	
	public void setItemName(string name)
	{
		_name = name;

		if(_itemName)
		{
			_itemName.text = _name.ToString();
		}
	}
	
	public void setShopRoot(GameObject obj)
	{
		_shopRoot = obj;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick()
	{
		if(!_hasBuy)
			_shopRoot.GetComponent<ShopDouDou>().openConfirmBuy(_id, _name, _doudouNum.ToString());
	}

	void OnPress(bool press)
	{
		if(press)
		{
			_disObj.SetActive(true);
		}else
		{	
			_disObj.SetActive(false);
		}
	}
}
