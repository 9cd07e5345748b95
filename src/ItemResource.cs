/*
 * Holds a shared cache of Unity assets keyed by path or name and builds item copies from it. Awake
 * sets the static Instance and the empty collections, which every other method needs. LoadPrefabs
 * fills the cache from an ini file's item section through GetResource. The create methods search
 * the cached GameObjects for an Item component and instantiate a copy at a given transform.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemResource : MonoBehaviour
{
	//道具得到的图标
	public Dictionary<string, UnityEngine.Object> mResources;

	public static ItemResource Instance;

	// 在关卡中创建的道具列表， 该列表包括动态道具
	private List<GameObject> _itemList;

	public GameObject obj ;
	public GameObject DiPan;
	public GameObject DiPanTeXiao;

	void Awake ()
	{
		Instance = this;
		mResources = new Dictionary<string, UnityEngine.Object> ();

		_itemList = new List<GameObject> ();
	}

	void Start()
	{
		
	}

	//读取prefabs
	public bool LoadPrefabs (string ini_file)
	{
		IniReader reader = new IniReader (ini_file);
		uint index;
		// Returns true even when the file or the section cannot be read.
		if (reader.LoadFromFile() && reader.FindSectionIndex ("item", out index)) {
			uint count = reader.GetSectionItemCount(index);
			for(uint i = 0; i < count ; ++i)
			{
				string attr_path = reader.GetSectionItemValue(index, i);
				if(attr_path ==null){continue;}
				GetResource(attr_path);
			}
				
		}
		return true;
	}

	/// <summary>
	/// A missing path is cached as the null that Resources.Load returns, so it is not loaded again.
	/// </summary>
	public UnityEngine.Object GetResource (string path)
	{
		if (mResources.ContainsKey(path)){
			return mResources[path];
		}else{
			UnityEngine.Object read_object =  Resources.Load(path);
			mResources.Add(path, read_object);
			return read_object;
		}
	}

	/// <summary>
	/// Dictionary.Add throws on a name that is already cached; AddResourceByName keeps the first
	/// entry instead.
	/// </summary>
	public void GetTestResourse(UnityEngine.Object[] objects){
		foreach (UnityEngine.Object o in objects)
		{
			mResources.Add(o.name, o);
		}
	}

	public void AddResourceByName(UnityEngine.Object oo, string name){
		if (mResources.ContainsKey(name)){
			return;
		}
		mResources.Add(name,oo);
	}
		
	public void UnLoad ()
	{
		
	}

	/// <summary>
	/// Filled once: a non-empty list is reused, while an empty one is rebuilt on each call. Only
	/// cached prefabs under Prefabs/Item whose Item type is AngelWings, Magnet or SprintCard
	/// qualify.
	/// </summary>
	private void findAndStoreAllItem()
	{
		if(_itemList.Count != 0 )
		{
			return;
		}
		GameObject obj;
		Item item;
		foreach(KeyValuePair<string, UnityEngine.Object> obj_pair in mResources)
		{
			if (obj_pair.Key.Contains("Prefabs/Item") && (obj_pair.Value as GameObject) != null )
			{
				obj = obj_pair.Value as GameObject;
				item = obj.GetComponent<Item>();
				if(item != null)
				{
					if(item.typeItem == Item.TypeItem.AngelWings
                       || item.typeItem == Item.TypeItem.Magnet
                       || item.typeItem == Item.TypeItem.SprintCard

                       )
                    {
						_itemList.Add(obj);
					}
				}
			}
		}
	}

	private GameObject randomAItem()
	{
		findAndStoreAllItem();
		if(_itemList.Count <= 0)
		{
			Debug.Log("场景中不存在任何道具 请检查");
			return null;
		}
		// Integer Random.Range excludes the maximum, giving an index from 0 to Count-1.
		return _itemList[UnityEngine.Random.Range(0, _itemList.Count)];
	}

	// 创建随机道具
	public GameObject createItemRandom(Transform transf)
	{		
		GameObject tempObj = randomAItem();
		if(null == tempObj)
		{
			return null;
		}
		GameObject item = GameObject.Instantiate(tempObj, transf.position, transf.rotation) as GameObject ;
		if(null == item)
		{
			return null;
		}
		// The copy takes the given transform's scale.
		item.transform.localScale = transf.localScale;
		return item;
	}

	// 创建指定道具， 不包括动态道具， 例如系统发送道具
	public GameObject createItemWithType(Item.TypeItem type, Transform transf)
	{
		GameObject tempObj = null;
		Item tempItem;
		// The first match in dictionary enumeration order wins; no match returns null.
		foreach(KeyValuePair<string, UnityEngine.Object> obj_pair in mResources)
		{
			if ((obj_pair.Value as GameObject) != null )
			{
				tempItem = (obj_pair.Value as GameObject).GetComponent<Item>();
				if(tempItem != null && tempItem.typeItem == type )
				{
					tempObj = obj_pair.Value as GameObject;
					break;
				}
			}
		}
		if(null == tempObj)
		{
			return null;
		}

		GameObject item = GameObject.Instantiate(tempObj, transf.position, transf.rotation) as GameObject ;
		if(null == item)
		{
			return null;
		}
		item.transform.localScale = transf.localScale;
		return item;
	}
}
