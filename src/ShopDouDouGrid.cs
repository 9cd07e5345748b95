/*
 * Fills the doudou shop grid with one DDShopItem per entry of the ordered doudou shop table and
 * later marks the owned ones. Start asks the server for owned items, builds and repositions the
 * items, then subscribes to hasBuyInfoEvent, which refurbishDDShopItem handles by matching each
 * child's id against the ownership dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopDouDouGrid : MonoBehaviour {
	
	GameObject _grid;  //网格对象
	
	
	void Awake() {
		_grid = transform.gameObject;
	}
	
	
	void Start () {
		ShopDouDouNet.instance().sendHasBuyDDItem();
		foreach( KeyValuePair<int, ALLGameTables.ShopTable> kv in ALLGameTables.ReadAllTables.Instance._douDouShopTableOrder ) {
			// Each item takes its name, atlas and icon from its item id, and the panel root two
			// levels above the grid.
			GameObject obj = Instantiate( Resources.Load( "UI/JiaoSeAll/DDShopItem" ) ) as GameObject;
			DDShopItem item = obj.GetComponent<DDShopItem>();
			item.setID( kv.Value.ID );
			item.setItemID( kv.Value.ItemID );
			item.setDouDouNum( kv.Value.Price );
			item.setDisplay( kv.Value.Desc );
			item.setItemName( ALLGameTables.ReadAllTables.Instance.getNameByItemId( kv.Value.ItemID ) );
			item.setAtlasName( ALLGameTables.ReadAllTables.Instance.EquipTables[kv.Value.ItemID].Atlas );
			item.setIconName( ALLGameTables.ReadAllTables.Instance.EquipTables[kv.Value.ItemID].Icon );
			item.setShopRoot( transform.parent.parent.gameObject );
			ExClass.AddChild( _grid, obj );
			//此句有无均可，个人认为可视化的时候更好调节父物体大小
			obj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		}
		_grid.GetComponent<UIGrid>().Reposition ();
		ShopDouDouNet.instance().hasBuyInfoEvent += refurbishDDShopItem;
	}
	
	
	void Update() {

	}

	void OnDestroy() {
		ShopDouDouNet.instance().hasBuyInfoEvent -= refurbishDDShopItem;
	}

	/// <summary>
	/// Does nothing for a missing grid or an empty dictionary; otherwise each child whose id is a
	/// key gets that key's text, and unlisted children keep theirs.
	/// </summary>
	void refurbishDDShopItem( Dictionary<int, string> info ) {
		if ( _grid == null ) {
			return;
		}
		if ( info.Count <= 0 ) {
			return;
		}
		for ( int i = 0; i < _grid.transform.childCount; i++ ) {
			Transform trans = _grid.transform.GetChild( i );
			DDShopItem itemObj = trans.GetComponent<DDShopItem>();
			if ( info.ContainsKey( itemObj.getID() ) ) {
				itemObj.setHasBuy( info[itemObj.getID()] );
			}
		}
	}
}
