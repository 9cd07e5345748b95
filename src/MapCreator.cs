/*
 * MapCreator is a singleton component that builds a runner track from road segments. It reads
 * segment-name tables from INI files and preloads the named segment and item prefabs into
 * ItemResource, one per frame. It then places segments on request and hands back the Spline paths
 * they carry. Awake creates every collection, and Start fills the tables and starts the loader
 * chain that ends by setting IsLoadAllRoad. Each Create method picks a name, instantiates or
 * reuses the object at a given transform, and registers it in m_Scenes under a serial from
 * mSerial. MoveScene, GetScene and the destroy methods later find segments by that serial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class MapCreator : MonoBehaviour
{
	/// <summary>
	/// Awake assigns this without checking for an existing one, so other code reaches whichever
	/// MapCreator woke most recently.
	/// </summary>
	public static MapCreator Instance;

	/// <summary>
	/// Every list is created here because Start and the Create methods add to them without null
	/// checks. Awake also replaces any inspector contents of sceneNames and itemNames with empty
	/// lists, so LoadRoadPrefabs2 reads them from JSON unless something fills them between Awake
	/// and Start.
	/// </summary>
	void Awake()
	{
        Instance = this;
		
		m_Scenes = new List<scene_t>();

        mCloud_Scenes = new List<scene_t>();
		
		mStartLu = new List<scene_type_t>();
		mZhiLu = new List<scene_type_t>();
		mWanLu = new List<scene_type_t>();
		mChaLu = new List<scene_type_t>();
		mBossLu = new List<scene_type_t>();
		mWarLu = new List<scene_type_t>();
		mTanTanLu = new List<scene_type_t>();
        mQQLu = new List<scene_type_t>();

		mGroupsLu = new List<scene_groups_t>();

		mGroupsCloudLu = new List<scene_groups_t>();
		mGroupsFlyLu = new List<scene_groups_t>();
		mGroupsSinkLu = new List<scene_groups_t>();
		mGroupsVineLu = new List<scene_groups_t>();

		mGroupsRookieRoad = new List<scene_groups_t>();
		
		mMapList = new Queue<string>();

		group_nameIndex = new List<int> ();

        mCloudLu = new List<scene_type_t>();

		// Serials start at 1 and are handed out by every Create method; DestoryAllScene does not
		// reset them, so ids keep growing across runs.
		mSerial = 1;

		// Starting in ROAD_NORMAL makes CreateGroupsPath draw names from the group queue rather
		// than a special row.
		_roadType = ROAD_TYPE.ROAD_NORMAL;

        sceneNames = new List<Scenes>();
        itemNames = new List<string>();

	}

	/// <summary>
	/// Flat tables: each entry is one INI section, and its road list holds that section's values in
	/// file order. The section index is the type argument the matching Create method uses.
	/// </summary>
	private List<scene_type_t> mStartLu;
    private List<scene_type_t> mZhiLu;
    private List<scene_type_t> mWanLu;
    private List<scene_type_t> mChaLu;
    private List<scene_type_t> mBossLu;
	private List<scene_type_t> mWarLu;
	private List<scene_type_t> mTanTanLu;
    private List<scene_type_t> mQQLu;
    private List<scene_type_t> mCloudLu;

	/// <summary>
	/// Group tables: each entry is one INI section, and each value in it, split on commas, becomes
	/// one scene_group_t row. CreateSpecialRoadPath and CreateGroupsPath read only entry 0.
	/// </summary>
	private List<scene_groups_t> mGroupsCloudLu;
	private List<scene_groups_t> mGroupsVineLu;
	private List<scene_groups_t> mGroupsSinkLu;
	private List<scene_groups_t> mGroupsFlyLu;

	/// <summary>
	/// While this is not ROAD_NORMAL, CreateGroupsPath walks the first vine or fly row name by
	/// name. It switches back to ROAD_NORMAL by itself after the row's last name.
	/// </summary>
	public ROAD_TYPE _roadType;

	/// <summary>
	/// Used instead of mGroupsLu by GenGroupsLoad when ScenePath.Instance.mStye is 5.
	/// </summary>
	private List<scene_groups_t>  mGroupsRookieRoad;

	/// <summary>
	/// Refilled with 1..4 when empty, and trimmed from the front by randomGroup until one value
	/// remains; reSet clears it.
	/// </summary>
	private List<int>  group_nameIndex;

	/// <summary>
	/// Rebuilt by every randomGroup call, so it holds at most one scene_groups_t.
	/// </summary>
	private List<scene_groups_t> mGroupsLu;

	/// <summary>
	/// Segment names waiting to be placed, all from one chosen row. GenGroupsLoad appends a row and
	/// CreateGroupsPath dequeues from the front.
	/// </summary>
	private Queue<string> mMapList;

	/// <summary>
	/// Not created in Awake; CreateGuoduPath indexes it directly, so it must be filled, for example
	/// in the inspector, before that call.
	/// </summary>
	public List<string> mGuoduLu;

	private int mSerial;
	
	/// <summary>
	/// Reads 13 INI files: 8 flat tables (start, zhi, wan, cha, boss, war, tantan, qq) and 5 group
	/// tables (rookie, cloud, sink, vine, fly). A file that fails to load leaves its list empty,
	/// and a later Create call indexing it by type gets an ArgumentOutOfRangeException.
	/// </summary>
	void Start()
	{
		IniReader ini0 = new IniReader("road_start.ini");
		if (ini0.LoadFromFile())
		{
			uint sec_count = ini0.GetSectionCount();
			for (uint i = 0; i < sec_count; ++i)
			{
				scene_type_t st = new scene_type_t();

				uint item_count = ini0.GetSectionItemCount(i);
				for (uint j = 0; j < item_count; ++j)
				{
					st.road.Add(ini0.GetSectionItemValue(i, j));
				}

				mStartLu.Add(st);
			}
		}

        IniReader ini = new IniReader("road_zhi.ini");
        if (ini.LoadFromFile())
        {
            uint sec_count = ini.GetSectionCount();
            for (uint i = 0; i < sec_count; ++i)
            {
                scene_type_t st = new scene_type_t();

                uint item_count = ini.GetSectionItemCount(i);
                for (uint j = 0; j < item_count; ++j)
                {
                    st.road.Add(ini.GetSectionItemValue(i, j));
                }

                mZhiLu.Add(st);
            }
        }

        IniReader ini01 = new IniReader("road_wan.ini");
        if (ini01.LoadFromFile())
        {
            uint sec_count = ini01.GetSectionCount();
            for (uint i = 0; i < sec_count; ++i)
            {
                scene_type_t st = new scene_type_t();

                uint item_count = ini01.GetSectionItemCount(i);
                for (uint j = 0; j < item_count; ++j)
                {
                    st.road.Add(ini01.GetSectionItemValue(i, j));
                }

                mWanLu.Add(st);
            }
        }

        IniReader ini02 = new IniReader("road_cha.ini");
        if (ini02.LoadFromFile())
        {
            uint sec_count = ini02.GetSectionCount();
            for (uint i = 0; i < sec_count; ++i)
            {
                scene_type_t st = new scene_type_t();

                uint item_count = ini02.GetSectionItemCount(i);
                for (uint j = 0; j < item_count; ++j)
                {
                    st.road.Add(ini02.GetSectionItemValue(i, j));
                }

                mChaLu.Add(st);
            }
        }

        IniReader ini03 = new IniReader("road_boss.ini");
        if (ini03.LoadFromFile())
        {
            uint sec_count = ini03.GetSectionCount();
            for (uint i = 0; i < sec_count; ++i)
            {
                scene_type_t st = new scene_type_t();

                uint item_count = ini03.GetSectionItemCount(i);
                for (uint j = 0; j < item_count; ++j)
                {
                    st.road.Add(ini03.GetSectionItemValue(i, j));
                }

                mBossLu.Add(st);
            }
        }

		IniReader ini04 = new IniReader("road_rookie.ini");
		if (ini04.LoadFromFile())
		{
			uint sec_count = ini04.GetSectionCount();
			for (uint i = 0; i < sec_count; ++i)
			{
                scene_groups_t st = new scene_groups_t();

				uint item_count = ini04.GetSectionItemCount(i);
				
				for (uint j = 0; j < item_count; ++j)
				{
					string ddd = ini04.GetSectionItemValue(i, j);

					// ","[0] is the char ','. A value such as "1/101,1/102" becomes the row
					// ["1/101","1/102"]. Empty pieces are kept, so a trailing comma adds an empty
					// name.
					string[] tmp = (ddd.Split(","[0]));

					scene_group_t st_1 = new scene_group_t();
					for(int ii = 0; ii < tmp.Length; ii++)
					{
						st_1.road.Add(tmp[ii]);
					}

					st.groups.Add(st_1);

				}



				mGroupsRookieRoad.Add(st);
			}
		}

		IniReader ini05 = new IniReader("road_cloud.ini");
		if (ini05.LoadFromFile())
		{
			uint sec_count = ini05.GetSectionCount();
			for (uint i = 0; i < sec_count; ++i)
			{
                scene_groups_t st = new scene_groups_t();
				
				uint item_count = ini05.GetSectionItemCount(i);
				
				for (uint j = 0; j < item_count; ++j)
				{
					string ddd = ini05.GetSectionItemValue(i, j);
					
					string[] tmp = (ddd.Split(","[0]));
					
					scene_group_t st_1 = new scene_group_t();
					for(int ii = 0; ii < tmp.Length; ii++)
					{
						st_1.road.Add(tmp[ii]);
					}
					
					st.groups.Add(st_1);
					
				}
				
				mGroupsCloudLu.Add(st);
			}
		}

		IniReader ini06 = new IniReader("road_sink.ini");
		if (ini06.LoadFromFile())
		{
			uint sec_count = ini06.GetSectionCount();
			for (uint i = 0; i < sec_count; ++i)
			{
                scene_groups_t st = new scene_groups_t();
				
				uint item_count = ini06.GetSectionItemCount(i);
				
				for (uint j = 0; j < item_count; ++j)
				{
					string ddd = ini06.GetSectionItemValue(i, j);
					
					string[] tmp = (ddd.Split(","[0]));
					
					scene_group_t st_1 = new scene_group_t();
					for(int ii = 0; ii < tmp.Length; ii++)
					{
						st_1.road.Add(tmp[ii]);
					}
					
					st.groups.Add(st_1);
					
				}
				
				mGroupsSinkLu.Add(st);
			}
		}





		IniReader ini07 = new IniReader("road_vine.ini");
		if (ini07.LoadFromFile())
		{
			uint sec_count = ini07.GetSectionCount();
			for (uint i = 0; i < sec_count; ++i)
			{
                scene_groups_t st = new scene_groups_t();
				
				uint item_count = ini07.GetSectionItemCount(i);
				
				for (uint j = 0; j < item_count; ++j)
				{
					string ddd = ini07.GetSectionItemValue(i, j);
					
					string[] tmp = (ddd.Split(","[0]));
					
					scene_group_t st_1 = new scene_group_t();
					for(int ii = 0; ii < tmp.Length; ii++)
					{
						st_1.road.Add(tmp[ii]);
					}
					
					st.groups.Add(st_1);
					
				}
				
				mGroupsVineLu.Add(st);
			}
		}





		IniReader ini08 = new IniReader("road_fly.ini");
		if (ini08.LoadFromFile())
		{
			uint sec_count = ini08.GetSectionCount();
			for (uint i = 0; i < sec_count; ++i)
			{
                scene_groups_t st = new scene_groups_t();
				
				uint item_count = ini08.GetSectionItemCount(i);
				
				for (uint j = 0; j < item_count; ++j)
				{
					string ddd = ini08.GetSectionItemValue(i, j);
					
					string[] tmp = (ddd.Split(","[0]));
					
					scene_group_t st_1 = new scene_group_t();
					for(int ii = 0; ii < tmp.Length; ii++)
					{
						st_1.road.Add(tmp[ii]);
					}
					
					st.groups.Add(st_1);
					
				}
				
				mGroupsFlyLu.Add(st);
			}
		}


        IniReader ini09 = new IniReader("road_war.ini");
        if (ini09.LoadFromFile())
        {
            uint sec_count = ini09.GetSectionCount();
            for (uint i = 0; i < sec_count; ++i)
            {
                scene_type_t st = new scene_type_t();

                uint item_count = ini09.GetSectionItemCount(i);
                for (uint j = 0; j < item_count; ++j)
                {
                    st.road.Add(ini09.GetSectionItemValue(i, j));
                }

                mWarLu.Add(st);
            }
        }

        IniReader ini10 = new IniReader("road_tantan.ini");
        if (ini10.LoadFromFile())
        {
            uint sec_count = ini10.GetSectionCount();
            for (uint i = 0; i < sec_count; ++i)
            {
                scene_type_t st = new scene_type_t();

                uint item_count = ini10.GetSectionItemCount(i);
                for (uint j = 0; j < item_count; ++j)
                {
                    st.road.Add(ini10.GetSectionItemValue(i, j));
                }

                mTanTanLu.Add(st);
            }
        }

        IniReader ini11 = new IniReader("road_qq.ini");
        if (ini11.LoadFromFile())
        {
            uint sec_count = ini11.GetSectionCount();
            for (uint i = 0; i < sec_count; ++i)
            {
                scene_type_t st = new scene_type_t();

                uint item_count = ini11.GetSectionItemCount(i);
                for (uint j = 0; j < item_count; ++j)
                {
                    st.road.Add(ini11.GetSectionItemValue(i, j));
                }

                mQQLu.Add(st);
            }
        }


        // Prefab preloading starts only after all tables are read, in this same Start call.
        LoadRoadPrefabs2();
	}
	

    /// <summary>
    /// Synchronous alternative to LoadRoadPrefabs2. It loads folders 0 to 6 plus the boss folder,
    /// which stands in for index 7, and then every item prefab. Each is registered under its folder
    /// path plus the object name.
    /// </summary>
    public void LoadRoadPrefabs()
    {
        for (int i = 0; i < 8; i++)
        {
            string path = "Prefabs/scenes/" + i.ToString();
            if (i == 7) path = "Prefabs/scenes/boss/";
            Object[] objects = Resources.LoadAll(path);
            foreach (Object item in objects)
            {
                string item_path = path + "/" + item.name;
                ItemResource.Instance.AddResourceByName(item, item_path);
            }

        }
        {
            string path = "Prefabs/Item/";
            Object[] objects = Resources.LoadAll("Prefabs/Item");
            foreach (Object item in objects)
            {
                string item_path = path + item.name;
                ItemResource.Instance.AddResourceByName(item, item_path);
            }
        }
    }

    /// <summary>
    /// Scans the project's Resources folders on disk through Application.dataPath. It writes
    /// Scenes.json, an array of {Scene, SceneList} objects, and Items.json, an array holding one
    /// {Item:[...]} object, under persistentDataPath/Scene. Both have the shape the ScenesName and
    /// ItemsName classes describe. sceneNames is appended to, not cleared, so a second call
    /// duplicates entries.
    /// </summary>
    public void LoadRoadPrefabsName()
    {
        for (int i = 0; i < 8; i++)
        {
            DirectoryInfo direction = new DirectoryInfo(Application.dataPath + "/Resources/Prefabs/scenes/" + i.ToString() + "/");
            // Index 7 is read from the boss folder, matching the i == 7 rule in
            // LoadRoadAllScenePrefabs.
            if (i == 7) direction = new DirectoryInfo(Application.dataPath + "/Resources/Prefabs/scenes/boss/");
            Scenes Name = new Scenes();
            // GetFiles drops the last 7 characters of each file name, so "101.prefab" is listed as
            // "101".
            Name.sceneName = GetFiles(direction);
            sceneNames.Add(Name);
        }

        JSONObject json = new JSONObject(JSONObject.Type.ARRAY);
        for (int i = 0; i < sceneNames.Count; i++)
        {
            JSONObject jsonAdd = new JSONObject(JSONObject.Type.OBJECT);
            jsonAdd.AddField("Scene", i);
            JSONObject js = new JSONObject(JSONObject.Type.ARRAY);
            for (int m = 0; m < sceneNames[i].sceneName.Count; m++)
            {
                js.Add(sceneNames[i].sceneName[m]);
            }
            jsonAdd.AddField("SceneList", js);
            json.Add(jsonAdd);
        }

        string path = FileHelper.Instance.CreateFolder(Application.persistentDataPath + "/", "Scene") + "/";
        FileHelper.Instance.CreateFile(path, "Scenes.json", json.ToString());

        DirectoryInfo directionItem = new DirectoryInfo(Application.dataPath + "/Resources/Prefabs//Item/");
        itemNames = GetFiles(directionItem);
        JSONObject jsonSceneItem = new JSONObject(JSONObject.Type.ARRAY);
        JSONObject JsonItem = new JSONObject(JSONObject.Type.ARRAY);
        for (int k = 0; k < itemNames.Count; k++)
        {
            JsonItem.Add(itemNames[k]);
        }
        jsonSceneItem.AddField("Item", JsonItem);
        JSONObject json1 = new JSONObject(JSONObject.Type.ARRAY);
        json1.Add(jsonSceneItem);
        string path1 = FileHelper.Instance.CreateFolder(Application.persistentDataPath + "/", "Scene") + "/";
        FileHelper.Instance.CreateFile(path1, "Items.json", json1.ToString());

    }

    //读取本地场景列表的配置文件
    public void LoadRoadPrefabsName2()
    {
        // Each ScenesName becomes one Scenes entry in list order. The list position, not the Scene
        // field, decides which folder LoadRoadAllScenePrefabs loads from.
        List<ScenesName> Scene = JSonTable.ReadFromJSonFile<ScenesName>("HuanZhuang/Scenes");
        List<ItemsName> Item = JSonTable.ReadFromJSonFile<ItemsName>("HuanZhuang/Items");
        for (int i = 0; i < Scene.Count; i++)
        {
            Scenes S = new Scenes();
            S.sceneName = Scene[i].SceneList;
            sceneNames.Add(S);
        }
        // Item names from all ItemsName entries are flattened into one list, in order.
        for (int k = 0; k < Item.Count; k++)
        {
            for (int m = 0; m < Item[k].Item.Count; m++)
            {
                itemNames.Add(Item[k].Item[m]);
            }
        }
    }

    /// <summary>
    /// Entry i lists the prefab names in folder i, or in the boss folder for i = 7; it is filled by
    /// LoadRoadPrefabsName or LoadRoadPrefabsName2.
    /// </summary>
    public List<Scenes> sceneNames;
    public List<string> itemNames;
    /// <summary>
    /// Falls back to the JSON tables when either name list is empty; LoadRoadPrefabsName2 appends
    /// to both lists. The coroutine is started by its string name so that it can stop itself by the
    /// same name.
    /// </summary>
    public void LoadRoadPrefabs2()
    {
        //把所有场景的路段加载进来
        if (sceneNames.Count == 0 || itemNames.Count == 0)//从本地JSON加载  
        {
            LoadRoadPrefabsName2();
        }
        StartCoroutine("LoadRoadAllScenePrefabs");
    }


    /// <summary>
    /// Set only by LoadRoadAllItemPrefabs after the last item, so callers can poll it to know every
    /// segment and item prefab is registered.
    /// </summary>
    public bool IsLoadAllRoad = false;

    /// <summary>
    /// Loads one segment prefab per frame, with i as the folder index and j as the position in that
    /// folder's list. Example with folder sizes [2,0,1]: frames load (0,0) and (0,1); then j
    /// reaches 2, folder 1 is skipped as empty, and (2,0) loads; next frame i becomes 3 and the
    /// item loader starts. sceneNames must have at least one entry, because sceneNames[0] is read
    /// first.
    /// </summary>
    IEnumerator LoadRoadAllScenePrefabs()
    {
        int i = 0;
        int j = 0;
        while (true)
        {
            // Yielding first spreads the loads over frames, and the first load happens one frame
            // after the start.
            yield return null;
            if (j >= sceneNames[i].sceneName.Count)//把一个场景文件下写到的路段文件全部加载完
            {
                j = 0;
                i++;
                while (i < sceneNames.Count && sceneNames[i].sceneName.Count == 0)
                {
                    i++;
                }
            }

            if (i >= sceneNames.Count)//把所有场景文件全部加载完
            {
                StopCoroutine("LoadRoadAllScenePrefabs");
                StartCoroutine("LoadRoadAllItemPrefabs");
            }
            else
            {
                // The registry key is the exact Resources path, such as "Prefabs/scenes/3/101".
                // The Create methods ask for "Prefabs/scenes/" plus a table name, so table names
                // must take the form "folder/name". A prefab that fails to load is skipped and not
                // registered.
                string path = "Prefabs/scenes/" + i.ToString() + "/" + sceneNames[i].sceneName[j];
                if (i == 7) path = "Prefabs/scenes/boss/" + sceneNames[i].sceneName[j];

                Object objects = Resources.Load(path);

                if (objects != null)
                {
                    string item_path = path;
                    ItemResource.Instance.AddResourceByName(objects, item_path);
                }
                j++;
            }
        }

    }
    /// <summary>
    /// Registers one item prefab per frame under "Prefabs/Item/" plus its name. Unlike the segment
    /// loader it registers the result even when Load returned null. itemNames must be non-empty,
    /// since itemNames[0] is read on the first pass.
    /// </summary>
    IEnumerator LoadRoadAllItemPrefabs()
    {
        int i = 0;

        while (true)
        {
            yield return null;
            string path = "Prefabs/Item/" + itemNames[i];

            Object objects = Resources.Load(path);

            string item_path = path;
            ItemResource.Instance.AddResourceByName(objects, item_path);

            i++;
            if (i >= itemNames.Count)//把所有道具全部加载完
            {
                StopCoroutine("LoadRoadAllItemPrefabs");
                IsLoadAllRoad = true;//是否全部加载完毕
                Debug.Log("IsLoadAllRoad" + IsLoadAllRoad);
            }
        }


    }

    /// <summary>
    /// Returns the prefab base names under a folder tree, with subfolder names prefixed, for
    /// example "sub/101". Any name containing "meta" is skipped. An exception while listing files
    /// ends the file loop for that folder but keeps names already gathered; subfolders are still
    /// walked. A missing folder gives an empty list.
    /// </summary>
    public static List<string> GetFiles(DirectoryInfo directory)
    {
        List<string> retMap = new List<string>();
        if (directory.Exists)
        {

            try
            {
                foreach (var file in directory.GetFiles())
                {

                    if (!file.Name.Contains("meta"))
                    {
                        retMap.Add(file.Name.Substring(0, file.Name.Length - 7));

                    }
                }
            }
            catch
            {

            }
            foreach (var dirInfo in directory.GetDirectories())
            {
                foreach (var subName in GetFiles(dirInfo))
                {
                    retMap.Add(dirInfo.Name + "/" + subName);
                }
            }

        }
        return retMap;


    }

	public uint scene_id;
	/// <summary>
	/// Random.Range(0,2) with ints yields 0 or 1, so section 0 or 1 of road_group1.ini becomes the
	/// only entry of mGroupsLu. group_nameIndex goes [1,2,3,4] to [2,3,4] to [3,4] to [4] over the
	/// first three calls and then stays. If the file fails to load, mGroupsLu stays empty.
	/// </summary>
	public void randomGroup()
	{
		scene_id = (uint)(Random.Range(0,2));

		
		mGroupsLu.Clear ();

		if (group_nameIndex.Count == 0)
		{
			for(int i = 0; i < 4; i++)
			{
				group_nameIndex.Add(i+1);
			}
		}

		int index = 0;

        string path1 = "road_group1.ini";

		if (group_nameIndex.Count > 1)
        {
			group_nameIndex.RemoveAt (index);
        }




		IniReader ini = new IniReader(path1);

        Debug.Log("加载路段表=" + path1);
		if (ini.LoadFromFile())
		{

			uint sec_count = ini.GetSectionCount();

            Debug.Log("路段secCount=" + sec_count);

            scene_groups_t st = new scene_groups_t();
			
			uint item_count = ini.GetSectionItemCount(scene_id);
			
			for (uint j = 0; j < item_count; ++j)
			{
				string ddd = ini.GetSectionItemValue(scene_id, j);
				
				string[] tmp = (ddd.Split(","[0]));
				
				scene_group_t st_1 = new scene_group_t();
				for(int ii = 0; ii < tmp.Length; ii++)
				{
					st_1.road.Add(tmp[ii]);
				}
				
				st.groups.Add(st_1);
				
			}
			
			
			mGroupsLu.Add(st);
			
		}
	}

	/// <summary>
	/// One row of segment names, placed in order one after another.
	/// </summary>
	[System.Serializable]
	public class scene_group_t
	{
		public scene_group_t()
		{
            road = new List<string>();
		}
		
		public List<string> road;
	}

	/// <summary>
	/// A set of alternative rows; callers pick one row at random or take the first.
	/// </summary>
	public class scene_groups_t
	{
		public scene_groups_t()
		{
            groups = new List<scene_group_t>();
		}
		
		public List<scene_group_t> groups;
	}


	/// <summary>
	/// Shared pattern of the single-spline Create methods: the prefab is instantiated at tsf,
	/// registered with a new serial, and child 0 must hold exactly one child carrying the Spline.
	/// With more than one, the method logs and returns null, but the segment stays in the scene and
	/// in m_Scenes, and scene_id is already set. A missing Spline is only logged before Update is
	/// called on it.
	/// </summary>
	public Spline CreateGuoduPath(Transform tsf, out int scene_id,int id,ref string scene_str)
	{

        Debug.Log("123321");

        Object prefab = ItemResource.Instance.GetResource("Prefabs/scenes/" + mGuoduLu[id]);
        GameObject go = Instantiate(prefab) as GameObject;

        scene_str = mGuoduLu[id];

		go.transform.rotation = tsf.rotation;
		go.transform.position = tsf.position;
		
		scene_t st = new scene_t();
		st.scene_id = mSerial++;
		st.obj = go;

		m_Scenes.Add(st);
		
		scene_id = st.scene_id;
		
		GameObject spline = go.transform.GetChild(0).gameObject;
		
		int spline_count = spline.transform.childCount;
		if (spline_count > 1)
		{
			Debug.Log("(MapCreator::v)spline_count error");
			return null;
		}
		
		Spline pSpline = spline.transform.GetChild(0).gameObject.GetComponent<Spline>();
		
		if (pSpline == null)
		{
			Debug.Log("(MapCreator::CreateGuoduPath)spline not found");
		}
		
		// Update runs after the segment has been moved to tsf, so whatever it computes reflects
		// the new placement before the caller gets the spline.
		pSpline.Update();
		
		return pSpline;
		
	}

	/// <summary>
	/// Picks uniformly from mQQLu[type] and also returns the segment's "cam" child. On the
	/// spline-count failure cam_obj is set to null because an out parameter must be assigned on
	/// every return.
	/// </summary>
	public Spline CreateQQPath(Transform tsf, out int scene_id, int type,ref string scene_str,out GameObject cam_obj)
	{
        List<string> list = mQQLu[type].road;
        int rand_max = list.Count;
        int rand_num = Random.Range(0, rand_max);

        Object prefab = ItemResource.Instance.GetResource("Prefabs/scenes/" + list[rand_num]);
        GameObject go = Instantiate(prefab) as GameObject;
        scene_str = list[rand_num];
        go.transform.rotation = tsf.rotation;
        go.transform.position = tsf.position;

        scene_t st = new scene_t();
        st.scene_id = mSerial++;
        st.obj = go;

        m_Scenes.Add(st);

        scene_id = st.scene_id;

        GameObject spline = go.transform.GetChild(0).gameObject;

        int spline_count = spline.transform.childCount;
        if (spline_count > 1)
        {
            Debug.Log("(MapCreator::CreateQQPath)spline_count error");
            cam_obj = null;
            return null;
        }

        Spline pSpline = spline.transform.GetChild(0).gameObject.GetComponent<Spline>();

        if (pSpline == null)
        {
            Debug.Log("(MapCreator::CreateQQPath)spline not found");
        }

        cam_obj = go.transform.FindChild("cam").gameObject;

        pSpline.Update();
        return pSpline;
	}

	/// <summary>
	/// teshu 0 picks uniformly from mTanTanLu[type], and teshu 1 always uses "1/401". Only these
	/// two values produce a segment; any other leaves go null before it is used.
	/// </summary>
	public Spline CreateTantanPath(Transform tsf, out int scene_id, int type,ref string scene_str, int teshu = 0)
	{
		GameObject go = null;

		if(teshu == 0)
		{
			List<string> list = mTanTanLu[type].road;
			int rand_max = list.Count;
			int rand_num = Random.Range(0, rand_max);
			
			Object prefab = ItemResource.Instance.GetResource("Prefabs/scenes/" + list[rand_num]);
			go = Instantiate(prefab) as GameObject;

			scene_str = list[rand_num];
		}
		else if(teshu == 1)
		{
			Object prefab = ItemResource.Instance.GetResource("Prefabs/scenes/1/401");
			go = Instantiate(prefab) as GameObject;	

			scene_str = "1/401";		
		}

		go.transform.rotation = tsf.rotation;
		go.transform.position = tsf.position;
		
		scene_t st = new scene_t();
		st.scene_id = mSerial++;
		st.obj = go;

		m_Scenes.Add(st);
		
		scene_id = st.scene_id;
		
		GameObject spline = go.transform.GetChild(0).gameObject;
		
		int spline_count = spline.transform.childCount;
		if (spline_count > 1)
		{
			Debug.Log("(MapCreator::CreateZhiPath)spline_count error");
			return null;
		}
		
		Spline pSpline = spline.transform.GetChild(0).gameObject.GetComponent<Spline>();
		
		if (pSpline == null)
		{
			Debug.Log("(MapCreator::CreateZhiPath)spline not found");
		}
		
		pSpline.Update();
		
		return pSpline;		

	}

	/// <summary>
	/// Builds a whole special row at once. The first segment goes at tsf, and each later one goes
	/// at the previous spline's EndPointTransform. Example: row [a,b,c] gives three segments and
	/// three splines, adds three serials to scene_id, and adds the names to scene_str. Every
	/// segment is also put in mCloud_Scenes so DestoryCloudScene can remove them together.
	/// </summary>
	public Spline[] CreateSpecialRoadPath(Transform tsf, List<int> scene_id,List<string> scene_str,ROAD_TYPE road_type)
	{
		List<string> list;
		// The index range always comes from the cloud table, so mGroupsCloudLu[0] must exist
		// whatever road_type is. A road_type outside the four cases leaves li empty and returns an
		// empty array.
		int rand_max = mGroupsCloudLu[0].groups.Count;
		int rand_num = Random.Range(0, rand_max);
		scene_group_t li = new scene_group_t();

		switch(road_type)
		{
		case ROAD_TYPE.ROAD_CLOUD:
			li = mGroupsCloudLu[0].groups[rand_num];
			break;
		case ROAD_TYPE.ROAD_FLY:
			li = mGroupsFlyLu[0].groups[Random.Range(0, mGroupsFlyLu[0].groups.Count)];
			break;
		case ROAD_TYPE.ROAD_SINK:
			li = mGroupsSinkLu[0].groups[Random.Range(0, mGroupsSinkLu[0].groups.Count)];
			break;
		case ROAD_TYPE.ROAD_VINE:
			li = mGroupsVineLu[0].groups[Random.Range(0, mGroupsVineLu[0].groups.Count)];
			break;
		}

		Spline[] pSpline = new Spline[li.road.Count];

		path_node_t transform1 = new path_node_t();



		for(int i = 0; i < li.road.Count; i++)
		{

			list = li.road;
			
			int rand_max1 = list.Count;

			Object prefab = ItemResource.Instance.GetResource("Prefabs/scenes/" + list[i]);

            Debug.Log("scenename::::Prefabs/scenes/" + list[i]);

			GameObject go = Instantiate(prefab) as GameObject;

			scene_str.Add(list[i]);

			if(i == 0)
			{
				go.transform.rotation = tsf.rotation;
				go.transform.position = tsf.position;
			}
			else
			{
				go.transform.rotation = transform1.mTsf.rotation;
				go.transform.position = transform1.mTsf.position;
			}

			scene_t st = new scene_t();
			st.scene_id = mSerial++;
			st.obj = go;
			m_Scenes.Add(st);
			mCloud_Scenes.Add(st);

			scene_id.Add(st.scene_id);

			GameObject spline = go.transform.GetChild(0).gameObject;
			
			int spline_count = spline.transform.childCount;
			if (spline_count > 1)
			{
				Debug.Log("(MapCreator::CreateZhiPath)spline_count error");
				// Returning here leaves the segments already placed in this row in the scene and
				// registered.
				return null;
			}
			
			Spline pSpline1 = spline.transform.GetChild(0).gameObject.GetComponent<Spline>();
			
			if (pSpline1 == null)
			{
				Debug.Log("(MapCreator::CreateZhiPath)spline not found");
			}

			pSpline1.Update();

			transform1.mTsf = pSpline1.EndPointTransform;

			pSpline[i] = pSpline1;
		}

		return pSpline;
	}

	//刷新boss地图时候的计数
	public int BossRoadCount = 0;
    /// <summary>
    /// The type argument is replaced by the current boss id. Example with 5 names (rand_max 4):
    /// before the boss arrives, calls pick 0,1,2,3; then the counter hits 4, resets to 1, and picks
    /// repeat 1,2,3,1,... Once the boss is no longer coming, index 0 is used. mBossHasCoinPrize
    /// overrides both and picks Count-2, index 3 here.
    /// </summary>
    public Spline CreateBossPath(Transform tsf, out int scene_id, int type, ref string scene_str)
    {
        type = BossLoader.Instance.bossCombat.mBossID;
        List<string> list = mBossLu[type].road;

        int rand_max = list.Count - 1;


        int rand_num;
        if (BossLoader.Instance.bossCombat.mBossOpeningLeave.IsBossComing)//boss来之前
        {
            if (BossRoadCount == 0)
            {
                rand_num = BossRoadCount;
            }
            else
            {
                if (BossRoadCount >= rand_max)
                {
                    BossRoadCount = 1;//不把没生成的路段加入
                }
                rand_num = BossRoadCount;
            }

            BossRoadCount++;
        }
        else
        {
            rand_num = 0;//玩家获胜了就会出现胜利路段
        }

        if(ScenePath.Instance.mBossHasCoinPrize)
        {
            rand_num = rand_max - 1;

        }


        Object prefab = ItemResource.Instance.GetResource("Prefabs/scenes/" + list[rand_num]);
        if (prefab == null)
        {
            // Only the name is logged; Instantiate is still attempted with the missing prefab.
            Debug.Log("perfabs is null,Its name:" + list[rand_num]);
        }

        GameObject go = Instantiate(prefab) as GameObject;

        scene_str = list[rand_num];

        go.transform.rotation = tsf.rotation;
        go.transform.position = tsf.position;

        scene_t st = new scene_t();
        st.scene_id = mSerial++;
        st.obj = go;

        m_Scenes.Add(st);

        scene_id = st.scene_id;

        GameObject spline = go.transform.GetChild(0).gameObject;

        int spline_count = spline.transform.childCount;
        if (spline_count > 1)
        {
            Debug.Log("(MapCreator::CreateZhiPath)spline_count error");
            return null;
        }

        Spline pSpline = spline.transform.GetChild(0).gameObject.GetComponent<Spline>();

        if (pSpline == null)
        {
            Debug.Log("(MapCreator::CreateZhiPath)spline not found");
        }

        pSpline.Update();

        return pSpline;
    }

	/// <summary>
	/// Builds the path from type and id directly, with no table lookup. If the prefab has a
	/// RunnerSceneModuleManager, StartGenItem(index_item) runs on it before the segment is moved to
	/// tsf. scene_str is set to "type/id".
	/// </summary>
	public Spline CreateWarPath(Transform tsf, out int scene_id, int type, int id, int index_item,ref string scene_str)
	{
		string path = "Prefabs/scenes/" + type + "/" + id;

		Object prefab = ItemResource.Instance.GetResource(path);
		GameObject go = Instantiate(prefab) as GameObject;

		RunnerSceneModuleManager module = go.GetComponent<RunnerSceneModuleManager>();
		if (module != null)
		{
			module.StartGenItem(index_item);
		}

		scene_str = type + "/" + id;
		
		go.transform.rotation = tsf.rotation;
		go.transform.position = tsf.position;
		
		scene_t st = new scene_t();
		st.scene_id = mSerial++;
		st.obj = go;

		m_Scenes.Add(st);
		
		scene_id = st.scene_id;
		
		GameObject spline = go.transform.GetChild(0).gameObject;
		
		int spline_count = spline.transform.childCount;
		if (spline_count > 1)
		{
			Debug.Log("(MapCreator::CreateZhiPath)spline_count error");
			return null;
		}
		
		Spline pSpline = spline.transform.GetChild(0).gameObject.GetComponent<Spline>();
		
		if (pSpline == null)
		{
			Debug.Log("(MapCreator::CreateZhiPath)spline not found");
		}

		pSpline.Update();
		
		return pSpline;
	}

	/// <summary>
	/// Picks uniformly from mStartLu[type] and follows the shared single-spline pattern.
	/// </summary>
	public Spline CreateStartPath(Transform tsf, out int scene_id, int type, ref string scene_str)
	{
		List<string> list = mStartLu[type].road;
		int rand_max = list.Count;
		int rand_num = Random.Range(0, rand_max);
		
		Object prefab = ItemResource.Instance.GetResource("Prefabs/scenes/" + list[rand_num]);
		GameObject go = Instantiate(prefab) as GameObject;
		
		scene_str = list[rand_num];

		go.transform.rotation = tsf.rotation;
		go.transform.position = tsf.position;
		
		scene_t st = new scene_t();
		st.scene_id = mSerial++;
		st.obj = go;

		m_Scenes.Add(st);
		
		scene_id = st.scene_id;
		
		GameObject spline = go.transform.GetChild(0).gameObject;
		
		int spline_count = spline.transform.childCount;
		if (spline_count > 1)
		{
			Debug.Log("(MapCreator::CreateZhiPath)spline_count error");
			return null;
		}
		
		Spline pSpline = spline.transform.GetChild(0).gameObject.GetComponent<Spline>();
		
		if (pSpline == null)
		{
			Debug.Log("(MapCreator::CreateZhiPath)spline not found");
		}

		pSpline.Update();
		
		return pSpline;
	}

	public Spline CreateZhiPath(Transform tsf, out int scene_id, int type,ref string scene_str)
	{
		List<string> list = mZhiLu[type].road;
		// The last six names of the section are never picked; with 10 names, only indices 0 to 3
		// are possible.
		int rand_max = list.Count - 6;
		int rand_num = Random.Range(0, rand_max);
		
		Object prefab = ItemResource.Instance.GetResource("Prefabs/scenes/" + list[rand_num]);
		GameObject go = Instantiate(prefab) as GameObject;

		scene_str = list[rand_num];

		go.transform.rotation = tsf.rotation;
		go.transform.position = tsf.position;
		
		scene_t st = new scene_t();
		st.scene_id = mSerial++;
		st.obj = go;

		m_Scenes.Add(st);
		
		scene_id = st.scene_id;
		
		GameObject spline = go.transform.GetChild(0).gameObject;
		
		int spline_count = spline.transform.childCount;
		if (spline_count > 1)
		{
			Debug.Log("(MapCreator::CreateZhiPath)spline_count error");
			return null;
		}
		
		Spline pSpline = spline.transform.GetChild(0).gameObject.GetComponent<Spline>();
		
		if (pSpline == null)
		{
			Debug.Log("(MapCreator::CreateZhiPath)spline not found");
		}

		pSpline.Update();
		
		return pSpline;
	}
	
	/// <summary>
	/// Same pattern as CreateStartPath over mWanLu, except that the segment is registered before
	/// being moved to tsf.
	/// </summary>
	public Spline CreateWanPath(Transform tsf, out int scene_id, int type,ref string scene_str)
	{
		List<string> list = mWanLu[type].road;
		int rand_max = list.Count;
		int rand_num = Random.Range(0, rand_max);
		
		Object prefab = ItemResource.Instance.GetResource("Prefabs/scenes/" + list[rand_num]);
		GameObject go = Instantiate(prefab) as GameObject;
		
		scene_str = list[rand_num];

		scene_t st = new scene_t();
		st.scene_id = mSerial++;
		st.obj = go;

		m_Scenes.Add(st);
		
		scene_id = st.scene_id;
		
		go.transform.rotation = tsf.rotation;
		go.transform.position = tsf.position;
		
		GameObject spline = go.transform.GetChild(0).gameObject;
		
		int spline_count = spline.transform.childCount;
		if (spline_count > 1)
		{
			Debug.Log("(MapCreator::CreateWanPath)spline_count error");
			return null;
		}
		
		Spline pSpline = spline.transform.GetChild(0).gameObject.GetComponent<Spline>();
		
		if (pSpline == null)
		{
			Debug.Log("(MapCreator::CreateWanPath)spline not found");
		}

		pSpline.Update();
		
		return pSpline;
	}
	
	/// <summary>
	/// A fork segment: child 0 must hold exactly two spline children, and both are returned in
	/// child order. Any other count logs and returns null, with the segment already registered.
	/// </summary>
	public Spline[] CreateChaPath(Transform tsf, out int scene_id, int type,ref string scene_str)
	{
		List<string> list = mChaLu[type].road;
		int rand_max = list.Count;
		int rand_num = Random.Range(0, rand_max);
		
		Object prefab = ItemResource.Instance.GetResource("Prefabs/scenes/" + list[rand_num]);
		GameObject go = Instantiate(prefab) as GameObject;
		
		scene_str = list[rand_num];

		scene_t st = new scene_t();
		st.scene_id = mSerial++;
		st.obj = go;

		m_Scenes.Add(st);
		
		scene_id = st.scene_id;
		
		go.transform.rotation = tsf.rotation;
		go.transform.position = tsf.position;
		
		GameObject spline = go.transform.GetChild(0).gameObject;
		
		int spline_count = spline.transform.childCount;
		if (spline_count != 2)
		{
			Debug.Log("(MapCreator::CreateChaPath)spline_count error");
			return null;
		}
		
		Spline[] pSpline = new Spline[spline_count];
		
		for (int i = 0; i < spline_count; i++)
		{
			Spline pSpline1 = spline.transform.GetChild(i).gameObject.GetComponent<Spline>();
			
			if (pSpline1 == null)
			{
				Debug.Log("(MapCreator::CreateChaPath)spline not found");
			}
			
			pSpline[i] = pSpline1;

			pSpline[i].Update();
		}
		
		return pSpline;
	}

    /// <summary>
    /// Counts the names still waiting in the group queue, not the segments placed.
    /// </summary>
    public int GetMapCount()
    {
        return mMapList.Count;
    }



    public void loadAllScene()
    {
        // Loads every prefab under Prefabs/scenes synchronously; nothing is registered with
        // ItemResource here.
        Resources.LoadAll("Prefabs/scenes");
    }

	[HideInInspector]
	public bool _canEnterBossRoad = false;

    /// <summary>
    /// Lets CloudTest load first and waits 0.3 seconds before marking the load done; it is started
    /// by name from startLoadAllSceneWithLoading.
    /// </summary>
    private IEnumerator loadScene()
    {
		CloudTest.Instance.loadScene ();
		
		yield return new WaitForSeconds(.3f);

		_isLoadScene = true;
    }

    private bool _isLoadScene = false;
    public void startLoadAllSceneWithLoading()
    {
        StartCoroutine("loadScene");
    }

	/// <summary>
	/// Position within the special row that CreateGroupsPath is walking; reset when the row ends
	/// and by DestoryCloudScene.
	/// </summary>
	public int _SpecialRoadIndex = 0;
	
	/// <summary>
	/// Main placement call for normal play. It chooses a name, either from the group queue or from
	/// the special row, and gets the object by reusing a Helper instance or instantiating a prefab.
	/// It then registers the object, places it at tsf, and returns the splines under its "last"
	/// child. node_type and param1 are changed only when a SceneMode or "cam" child exists.
	/// </summary>
	public Spline[] CreateGroupsPath(Transform tsf, out int scene_id, int type,ref string scene_str,ref Spline param1, ref MAP_NODE_TYPE node_type)
	
	{
		string mapname = string.Empty;
		if (_roadType == ROAD_TYPE.ROAD_NORMAL)
		{
			if (mMapList.Count > 0)
			{
				// With one name left, GenGroupsLoad appends a new row and dequeues, and FIFO order
				// returns that remaining name first. Example: [A] plus row B,C,D returns A and
				// leaves [B,C,D], so the queue does not run dry after the first fill.
				if (mMapList.Count == 1)
				{
					mapname = GenGroupsLoad(type);
				}
				else
				{
					mapname = mMapList.Dequeue();
				}
			}
			else
			{
				mapname = GenGroupsLoad(type);
			}
		}
		else
		{
			scene_groups_t st = new scene_groups_t ();

			// Only vine and fly have a source here; any other special type leaves st with no
			// groups, and groups[0] is then out of range.
			switch(_roadType)
			{
			case ROAD_TYPE.ROAD_VINE:
				st = mGroupsVineLu[0];
				break;
			case ROAD_TYPE.ROAD_FLY:
				st = mGroupsFlyLu[0];
				break;
			}

			mapname = st.groups[0].road[_SpecialRoadIndex];


			_SpecialRoadIndex++;

			// The type flips back to normal as soon as the last name is taken. Because of this,
			// the check further down does not add that final special segment to mCloud_Scenes.
			if(_SpecialRoadIndex >= st.groups[0].road.Count)
			{
				_roadType = ROAD_TYPE.ROAD_NORMAL;
				_SpecialRoadIndex = 0;
			}

		}

        GameObject go;
   
		// Six names map to objects held by Helper that are reused rather than instantiated. The
		// destroy methods recognize them by their "(Clone)" names and deactivate them instead of
		// destroying them.
		if (mapname == "0/1003")
		{
			// Only the first "0/1003" or "0/2003" after a DestoryAllScene takes the Helper object;
			// later ones instantiate "4/1001" instead, while scene_str still records the requested
			// name.
			if (isfirstRoad)
			{
				go = Helper.Instance.R1003;
				isfirstRoad = false;
			}
			else
			{
				Object prefab = ItemResource.Instance.GetResource("Prefabs/scenes/" + "4/1001");
				go = Instantiate(prefab) as GameObject;
			}
			
		}
		else if (mapname == "0/4001_1")
		{
			go = Helper.Instance.R4001_1;
		}
		else if (mapname == "0/4001_2")
		{
			go = Helper.Instance.R4001_2;
		}
		else if (mapname == "0/2003")
		{
			if (isfirstRoad)
			{
				go = Helper.Instance.R2003;
				isfirstRoad = false;
			}
			else
			{
				Object prefab = ItemResource.Instance.GetResource("Prefabs/scenes/" + "4/1001");
				go = Instantiate(prefab) as GameObject;
			}


		}
		else if (mapname == "0/2001_1")
		{
			go = Helper.Instance.R2001_1;

		}
		else if (mapname == "0/2001_2")
		{
			go = Helper.Instance.R2001_2;
		}
		else
		{
			Object prefab = ItemResource.Instance.GetResource("Prefabs/scenes/" + mapname);
			if (prefab == null)
			{
				Debug.Log(mapname);
			}
			go = Instantiate(prefab) as GameObject;

		}



		if (go == null)
		{
			Debug.Log("keng die a ~~~~");
		}

        // The object is kept inactive while it is registered and moved, then reactivated, so a
        // reused Helper object is disabled and re-enabled at its new place.
        go.SetActive(false);
		scene_str = mapname;
		
		scene_t st_1 = new scene_t();
		st_1.scene_id = mSerial++;
		st_1.obj = go;

		m_Scenes.Add(st_1);

		scene_id = st_1.scene_id;

		go.transform.rotation = tsf.rotation;
		go.transform.position = tsf.position;
        go.SetActive(true);
		
		if (_roadType != ROAD_TYPE.ROAD_NORMAL)
		{
			mCloud_Scenes.Add(st_1);
		}
		





		SceneMode sc = go.GetComponent<SceneMode>();
		if (sc != null)
		{
			node_type = sc.map_type;
		}
		
		// Every child of "last" is expected to carry a Spline. If "last" has no children, the
		// CurNewSpline assignment below reads past the end of the empty array.
		GameObject spline = go.transform.FindChild("last").gameObject;
		
		int spline_count = spline.transform.childCount;
		Spline[] pSpline = new Spline[spline_count];
		
		for (int i = 0; i < spline_count; i++)
		{
			Spline pSpline1 = spline.transform.GetChild(i).gameObject.GetComponent<Spline>();
			
			if (pSpline1 == null)
			{
				Debug.Log("(MapCreator::CreateChaPath)spline not found");
			}
			
			pSpline[i] = pSpline1;
			
			pSpline[i].Update();
		}
		
		Transform pcam = go.transform.FindChild("cam");
		if (pcam != null)
		{
			param1 = pcam.GetChild(0).GetComponent<Spline>();
		}

		CurNewSpline = pSpline[0];
		
		return pSpline;
	}
	
	/// <summary>
	/// Returns to normal groups and clears the exclusion and the group_nameIndex list; mMapList and
	/// _SpecialRoadIndex are left as they are.
	/// </summary>
	public void reSet()
	{
		_roadType = ROAD_TYPE.ROAD_NORMAL;
        this.preRoadIndex = -1;
		group_nameIndex.Clear ();
	}

    /// <summary>
    /// 上一条路的index
    /// </summary>
    public int preRoadIndex = -1;

	/// <summary>
	/// The type argument is replaced by a random candidate index, skipping preRoadIndex, which is
	/// -1 after reSet and then skips nothing. mGroupsLu holds one entry, so the candidates are [0],
	/// or none if preRoadIndex is 0. The whole randomly picked row is enqueued and its first name
	/// is returned.
	/// </summary>
	public string GenGroupsLoad(int type)
	{
		randomGroup();

        List<int> list = new List<int>();
        for(int index = 0;index<mGroupsLu.Count;index++)
        {
            if(index != this.preRoadIndex)
            {
                list.Add(index);
            }
        }

        int rand_num = Random.Range(0, list.Count);

        type = list[rand_num];




        scene_groups_t st = new scene_groups_t();

        // mStye 5 switches to the first section of road_rookie.ini, ignoring the index just
        // chosen.
        if (ScenePath.Instance.mStye == 5)
        {
            st = mGroupsRookieRoad[0];
        }
        else
        {
            st = mGroupsLu[type];
        }

		int list_num = Random.Range (0, st.groups.Count);
		
		for(int i = 0; i < st.groups[list_num].road.Count; i++)
		{
			mMapList.Enqueue(st.groups[list_num].road[i]);
		}
		
		return mMapList.Dequeue();	
	}
	
	/// <summary>
	/// Moves the first segment with that serial to tsf; an unknown serial does nothing.
	/// </summary>
	public void MoveScene(int scene_id, Transform tsf)
	{
		for (int i = 0; i < m_Scenes.Count; ++i)
		{
			if (m_Scenes[i].scene_id == scene_id)
			{
				scene_t st = m_Scenes[i];
				st.obj.transform.position = tsf.position;
				st.obj.transform.rotation = tsf.rotation;

				break;
			}
		}
	}
	
	/// <summary>
	/// Returns the first segment with that serial, or null when none is registered.
	/// </summary>
	public GameObject GetScene(int scene_id)
	{
		for (int i = 0; i < m_Scenes.Count; ++i)
		{
			if (m_Scenes[i].scene_id == scene_id)
			{
				scene_t st = m_Scenes[i];
				return st.obj;
			}
		}

		return null;
	}
	/// <summary>
	/// Cleared when a Helper-held "0/1003" or "0/2003" object is taken, and set again by
	/// DestoryAllScene.
	/// </summary>
	public bool isfirstRoad=true;





	/// <summary>
	/// Removes every segment recorded as special from m_Scenes and destroys it without the name
	/// check, then clears the list and unloads unused assets. _roadType is not changed here.
	/// </summary>
	public void DestoryCloudScene()
	{
		_SpecialRoadIndex = 0;

		int cloud_count = mCloud_Scenes.Count;
		for (int i = 0; i < cloud_count; ++i)
		{
			scene_t scene = mCloud_Scenes[i];

			for (int j = 0; j < m_Scenes.Count; ++j)
			{
				if (mCloud_Scenes[i].scene_id == m_Scenes[j].scene_id)
				{
					m_Scenes.RemoveAt(j);


					break;

				}
			}
			
			Object.Destroy(scene.obj);
		}
		
		mCloud_Scenes.Clear();
		
		Resources.UnloadUnusedAssets();
		
	}
	
	/// <summary>
	/// Unregisters the first segment with that serial. The six Helper-held segments are deactivated
	/// for reuse, and all others are destroyed; an unknown serial does nothing.
	/// </summary>
	public void DestoryScene(int scene_id)
	{
		for (int i = 0; i < m_Scenes.Count; ++i)
		{
			if (m_Scenes[i].scene_id == scene_id)
			{
				scene_t st = m_Scenes[i];

				foreach (GameObject obj in _fuck)
				{
					if (obj == st.obj)
					{
						if (st.obj.name == "1003(Clone)" || st.obj.name == "4001_1(Clone)" || st.obj.name == "4001_2(Clone)" ||
						    st.obj.name == "2003(Clone)" || st.obj.name == "2001_1(Clone)" || st.obj.name == "2001_2(Clone)")
						{
							
							st.obj.SetActive(false);	
						}
						else
						{
							Object.Destroy(obj);							
						}

					}
				}
				
				m_Scenes.RemoveAt(i);

				if (st.obj.name == "1003(Clone)" || st.obj.name == "4001_1(Clone)" || st.obj.name == "4001_2(Clone)" ||
				    st.obj.name == "2003(Clone)" || st.obj.name == "2001_1(Clone)" || st.obj.name == "2001_2(Clone)")
				{
					
					st.obj.SetActive(false);	
				}
				else
				{
					Object.Destroy(st.obj);	
				}
				
				
				break;
			}
		}

	}


	/// <summary>
	/// Hides or destroys every registered segment and every object in _fuck by the same name rule.
	/// It then clears the registries and the name queue. Setting isfirstRoad lets the next "0/1003"
	/// or "0/2003" reuse the Helper object.
	/// </summary>
	public void DestoryAllScene()
	{
		isfirstRoad = true;
		for (int i = 0; i < m_Scenes.Count; ++i)
		{
			scene_t st = m_Scenes[i];
			
			if (st.obj.name == "1003(Clone)" || st.obj.name == "4001_1(Clone)" || st.obj.name == "4001_2(Clone)" ||		st.obj.name == "2003(Clone)" || st.obj.name == "2001_1(Clone)" || st.obj.name == "2001_2(Clone)")
			{
				st.obj.SetActive(false);

				
			}
			else
			{
				Object.Destroy(st.obj);
			}
			
		}
		
		for (int i = 0; i < _fuck.Count; i++)
		{
			GameObject st = _fuck[i];
			
			if (st.name == "1003(Clone)" || st.name == "4001_1(Clone)" || st.name == "4001_2(Clone)" || st.name == "2003(Clone)" || st.name == "2001_1(Clone)" || st.name == "2001_2(Clone)")
			{
				st.SetActive(false);
				
			}
			else
			{
				if (st != null)

				Object.Destroy(st);
			}
		}

		
		_fuck.Clear();
		m_Scenes.Clear();
		
		mMapList.Clear();
		
		Resources.UnloadUnusedAssets();
	}
	
	
	
	/// <summary>
	/// Registry of every placed segment and its serial; the lookup and destroy methods search it
	/// linearly.
	/// </summary>
	public List<scene_t> m_Scenes;

    /// <summary>
    /// Segments placed for special roads, kept so DestoryCloudScene can remove them as a set.
    /// </summary>
    private List<scene_t> mCloud_Scenes;

	/// <summary>
	/// The first spline of the segment most recently placed by CreateGroupsPath.
	/// </summary>
	public Spline CurNewSpline;
	
	/// <summary>
	/// Objects that DestoryScene and DestoryAllScene also hide or destroy by the same name rule;
	/// DestoryAllScene clears it.
	/// </summary>
	private List<UnityEngine.GameObject> _fuck = new List<GameObject>();

    /// <summary>
    /// One flat INI section: the candidate segment names for one type index.
    /// </summary>
    public class scene_type_t
    {
        public scene_type_t()
        {
            road = new List<string>();
        }

		public List<string> road;
    }

    /// <summary>
    /// Prefab names found in one scenes folder; its list position is the folder index.
    /// </summary>
    public class Scenes
    {
        public List<string> sceneName = new List<string>();
    }

    /// <summary>
    /// Shape of one Scenes.json entry; LoadRoadPrefabsName2 reads only SceneList.
    /// </summary>
    public class ScenesName
    {
        public int Scene;
        public List<string> SceneList;
    }

    /// <summary>
    /// Shape of one Items.json entry, with its item prefab names.
    /// </summary>
    public class ItemsName
    {
        public List<string> Item;
    }
}
