/*
 * Loads runner map blocks from Resources and hands them out row by row. MapRead reads an index
 * text asset of "name;type" lines and parses every named binary map into a map_buffer_t. It files
 * each buffer's position under the start list or one of three level lists according to its type.
 * LoadMapBlock then copies one random buffer from a list into Map_buffer, and GetMapDataNext walks
 * it with the m_nCurrentPt cursor, switching to a new random block of m_nSceneLevel once a request
 * runs past the end. MapReader separately loads a plain list of names, parses the same binary
 * layout into MapBuffer rows and serves one randomly chosen buffer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class MapRead : MonoBehaviour
{
	//地图组骨架，(左掉落状态，高低坑洞，陷阱类型)(中掉落状态，高低坑洞，陷阱类型)(右掉落状态，高低坑洞，陷阱类型)
	public struct map_item_t
    {
        /// <summary>
        /// Filled from the file in the order eat, type, h; the row flatteners below pass on type
        /// and eat but never h.
        /// </summary>
        public short type;
		public short eat;
		public short h;
    };

	/// <summary>
	/// One parsed map block: the four lists are parallel, so entry i of each belongs to row i, and
	/// m_nCount is the row count read from the file header.
	/// </summary>
	public class map_buffer_t
    {
		public int m_nCount;
		public List<map_item_t> m_MapLeft;
	    public List<map_item_t> m_MapMid;
	    public List<map_item_t> m_MapRight;
	    public List<int> m_BindType;
		public map_buffer_t()
		{
			m_MapLeft = new List<MapRead.map_item_t>();
			m_MapMid = new List<MapRead.map_item_t>();
			m_MapRight = new List<MapRead.map_item_t>();
			m_BindType = new List<int>();
		}
	}

	public class map_info_t
	{
		public string name;//地图名字
		public int type;//地图类型
	};

	private int m_nLoadMapId = 0;//加载地图的编号
	/// <summary>
	/// Index of the next row GetMapDataNext returns from Map_buffer; set back to 0 whenever a new
	/// block is chosen.
	/// </summary>
	private int m_nCurrentPt = 0;//当前使用的指针
	
	private bool m_bMainScene = false;//是否是主菜单界面

	private int m_nStartLevel = 0;//起始加载地区

	public string m_strMapPath = null;//地图存在的文件夹路径

	/// <summary>
	/// Lets CheckUpMap load a start block only on the first entry; Reset sets it again except in
	/// the main scene.
	/// </summary>
	private bool m_bFirstEntry = true;

	private List<map_info_t> m_vMapInfo = new List<map_info_t>();//存储路径中地图的名字
	
	/// <summary>
	/// Points at one of the buffers in m_MapDatas (a class, so it is shared, not copied);
	/// LoadMapBlock replaces it.
	/// </summary>
	public map_buffer_t Map_buffer = new map_buffer_t();//使用地图
	
	/// <summary>
	/// Parsed buffers in index-file order; the four lists below hold positions into this list.
	/// </summary>
	private List<map_buffer_t> m_MapDatas = new List<map_buffer_t>();
	
	private List<int> m_MapStarts = new List<int>();//开始场景集
	private List<int> m_MapLevel_1 = new List<int>();//难度1集
	private List<int> m_MapLevel_2 = new List<int>();
	private List<int> m_MapLevel_3 = new List<int>();

	private int m_nSceneLevel = 1; //当前场景级别

	void Start()
	{
		// Without a path nothing is loaded, so all four lists stay empty and every later
		// LoadMapBlock logs an error.
		if (m_strMapPath != null)
		{
			LoadAllMapInfo(m_strMapPath);
		}
	}

	public void StartMapLoading()
	{
		m_nStartLevel = (int)MAP_DATA_TYPE.MAP_START;
		StartCoroutine(CheckUpMap());
	}

	public void StopMapLoading()
	{
		StopCoroutine("CheckUpMap");
		Reset();
	}

	public void SetMainScene()
	{
		m_bMainScene = true;
	}

	public System.IO.Stream BytesToStream(byte[] bytes)
	{
		System.IO.Stream s = new System.IO.MemoryStream(bytes);
		return s;
	}

	public int GetMapLevel()
	{
		return m_nSceneLevel;
	}

	/// <summary>
	/// Switches level: clears the cursor and at once picks a random block of that level, and later
	/// block switches in GetMapDataNext use it too.
	/// </summary>
	public void SetMapLevel(int level)
	{
		m_nLoadMapId = 0;
		m_nCurrentPt = 0;
		m_nSceneLevel = level;
		LoadMapBlock(m_nSceneLevel);
	}

	private bool LoadAllMapInfo(string file_name)
	{
		string str;
		var textAsset = Resources.Load(file_name, typeof(TextAsset)) as TextAsset;
		var reader = new StreamReader(BytesToStream(textAsset.bytes));
		while ((str = reader.ReadLine()) != null)
		{
			// Each line must be "resourceName;typeNumber"; lines that split into more or fewer
			// than two parts are skipped, while a non-numeric type makes int.Parse throw.
			var strs = str.Split(';');
			if (strs.Length != 2) continue;
			var map_info = new map_info_t();
			map_info.name = strs[0];
			map_info.type = int.Parse(strs[1]);
			m_vMapInfo.Add(map_info);
		}
		reader.Close();
		reader.Dispose();

		for (int i = 0; i < m_vMapInfo.Count; i++)
		{
			string name = m_vMapInfo[i].name;
			var buffer = new map_buffer_t();
			Stream mapStream = BytesToStream((Resources.Load(name, typeof(TextAsset)) as TextAsset).bytes);
			using (BinaryReader bReader = new BinaryReader(mapStream))
			{
				// Layout is an Int32 row count, then per row one Int16 bind type and three lane
				// cells (left, middle, right) of three Int16 each, 20 bytes per row, so a 5-row
				// block is 4 + 100 bytes.
				int count = bReader.ReadInt32();
				buffer.m_nCount = count;
				for (int j = 0; j < count; j++)
				{
					var bindType = bReader.ReadInt16();
					buffer.m_BindType.Add(bindType);

					var item1 = new map_item_t();
					item1.eat = bReader.ReadInt16();
					item1.type = bReader.ReadInt16();
					item1.h = bReader.ReadInt16();
					buffer.m_MapLeft.Add(item1);

					var item2 = new map_item_t();
					item2.eat = bReader.ReadInt16();
					item2.type = bReader.ReadInt16();
					item2.h = bReader.ReadInt16();
					buffer.m_MapMid.Add(item2);

					var item3 = new map_item_t();
					item3.eat = bReader.ReadInt16();
					item3.type = bReader.ReadInt16();
					item3.h = bReader.ReadInt16();
					buffer.m_MapRight.Add(item3);
				}
				bReader.Close();
			}
			m_MapDatas.Add(buffer);
			// A type outside these four still gets a buffer, but LoadMapBlock can never choose it.
			switch ((MAP_DATA_TYPE)m_vMapInfo[i].type)
			{
				case MAP_DATA_TYPE.MAP_START:
					m_MapStarts.Add(i);
					break;
				case MAP_DATA_TYPE.MAP_LEVEL_1:
					m_MapLevel_1.Add(i);
					break;
				case MAP_DATA_TYPE.MAP_LEVEL_2:
					m_MapLevel_2.Add(i);
					break;
				case MAP_DATA_TYPE.MAP_LEVEL_3:
					m_MapLevel_3.Add(i);
					break;
			}
		}

		return true;
	}

	IEnumerator CheckUpMap()
	{
		// Holds the first load back until Application.isPlaying is true.
		while (!Application.isPlaying)
		{
			yield return null;
		}

		//第一次进来读入配置表
		if (m_bFirstEntry == true)
		{
			LoadMapBlock(m_nStartLevel);
			m_bFirstEntry = false;
		}
		yield return null;
	}

	private void Reset()
	{
		m_nLoadMapId = 0;
		m_nCurrentPt = 0;
		// In the main scene the flag stays cleared, so a later StartMapLoading does not load a new
		// start block.
		if (m_bMainScene == false)
		{
			m_bFirstEntry = true;
		}
	}

	private bool LoadMapBlock(int type)
	{
        #region 获得随机地图
        // index stays -1 when the matching list is empty or type fits none of the four cases; the
        // int Random.Range excludes its upper bound, so rand runs from 0 to Count-1.
        var index = -1;
        switch ((MAP_DATA_TYPE)type)
        {
            case MAP_DATA_TYPE.MAP_START:
                {
                    if (m_MapStarts.Count > 0)
                    {
                        int rand = Random.Range(0, m_MapStarts.Count);
                        index = m_MapStarts[rand];
                    }
                    break;
                }
            case MAP_DATA_TYPE.MAP_LEVEL_1:
                {
                    if (m_MapLevel_1.Count > 0)
                    {
                        int rand = Random.Range(0, m_MapLevel_1.Count);
                        index = m_MapLevel_1[rand];
                    }
                    break;
                }
            case MAP_DATA_TYPE.MAP_LEVEL_2:
                {
                    if (m_MapLevel_2.Count > 0)
                    {
                        int rand = Random.Range(0, m_MapLevel_2.Count);
                        index = m_MapLevel_2[rand];
                    }
                    break;
                }
            case MAP_DATA_TYPE.MAP_LEVEL_3:
                {
                    if (m_MapLevel_3.Count > 0)
                    {
                        int rand = Random.Range(0, m_MapLevel_3.Count);
                        index = m_MapLevel_3[rand];
                    }
                    break;
                }
        }

        // On failure Map_buffer keeps its previous block.
        if (index == -1)
        {
            Debug.Log("(MapRead:LoadMapBlock) error");
            return false;
        }

		Map_buffer = m_MapDatas[index];
        #endregion
		
		return false;
	}

	public int GetBufferCount()
	{
		return Map_buffer.m_nCount;
	}

	/// <summary>
	/// Flattens rows [begin, end) into 7 ints per row: bind type, then type and eat for the left,
	/// middle and right lanes. end is clamped to the row count but begin is not, so with 4 rows (2,
	/// 5) yields rows 2 and 3, 14 ints. The cursor is not moved.
	/// </summary>
	public List<int> GetMapDataFormTo(int begin, int end)
	{
		List<int> ret = new List<int>();
		if(end > Map_buffer.m_MapLeft.Count)
		{
			end = Map_buffer.m_MapLeft.Count;
		}
		for(int i = begin; i < end; i++)
		{
			ret.Add(Map_buffer.m_BindType[i]);
			ret.Add((int)Map_buffer.m_MapLeft[i].type);
			ret.Add((int)Map_buffer.m_MapLeft[i].eat);
			ret.Add((int)Map_buffer.m_MapMid[i].type);
			ret.Add((int)Map_buffer.m_MapMid[i].eat);
			ret.Add((int)Map_buffer.m_MapRight[i].type);
			ret.Add((int)Map_buffer.m_MapRight[i].eat);
		}

		return ret;
	}

	/// <summary>
	/// Returns up to count rows from the cursor in the same 7-int layout. With 10 rows, cursor 8
	/// and count 5, rcount is 2 and 14 ints come back; since 2 &lt; 5 a new random block of
	/// m_nSceneLevel is chosen and the cursor goes to 0, and the missing rows are not taken from
	/// it.
	/// </summary>
	public List<int> GetMapDataNext(int count)
	{
		List<int> ret = new List<int>();
		int rcount = count;

		if(m_nCurrentPt + count > Map_buffer.m_MapLeft.Count)
		{
			rcount = Map_buffer.m_MapLeft.Count - m_nCurrentPt;
		}

		for(int i = m_nCurrentPt; i < m_nCurrentPt + rcount; i++)
		{
			ret.Add(Map_buffer.m_BindType[i]);
			ret.Add((int)Map_buffer.m_MapLeft[i].type);
			ret.Add((int)Map_buffer.m_MapLeft[i].eat);
			ret.Add((int)Map_buffer.m_MapMid[i].type);
			ret.Add((int)Map_buffer.m_MapMid[i].eat);
			ret.Add((int)Map_buffer.m_MapRight[i].type);
			ret.Add((int)Map_buffer.m_MapRight[i].eat);
		}

		m_nCurrentPt += rcount;

		// If the previous call ended exactly on the last row, rcount is 0, so this call returns an
		// empty list and only then switches block.
		if(rcount < count)
		{
			LoadMapBlock(m_nSceneLevel);
			m_nCurrentPt = 0;
		}
		return ret;
	}

}

public class MapInfo
{
    public string name;
}

public class MapItem
{
    /// <summary>
    /// LoadOneMapItem fills these in the order itemType, groundType, h.
    /// </summary>
    public short groundType;
    public short itemType;
    public short h;
}

public class MapRow
{
    public MapItem leftItem;
    public MapItem midItem;
    public MapItem rightItem;
}

public class MapBuffer
{
    /// <summary>
    /// Row count from the file header; rows and bindType are parallel, one entry per row.
    /// </summary>
    public int count;
    public List<MapRow> rows;
    public List<int> bindType;

    public MapBuffer()
    {
        rows = new List<MapRow>();
        bindType = new List<int>();
    }
}

public class MapReader : MonoBehaviour
{
    private string mMapPath;
    /// <summary>
    /// A non-empty value triggers LoadAllMap, which returns at once after the first full load, so
    /// changing the path later loads nothing new.
    /// </summary>
    public string MapPath
    {
        get { return mMapPath; }
        set
        {
            mMapPath = value;
            if (!string.IsNullOrEmpty(value))
                LoadAllMap();
        }
    }

    private bool mIsReady;
    private MapBuffer mUsedMapBuffer;
    /// <summary>
    /// Loads on demand, then picks one random buffer and caches it, so later reads return the same
    /// buffer; any exception, such as indexing an empty mMapDatas, is printed and gives null.
    /// </summary>
    public MapBuffer UsedMapBuffer
    {
        get
        {
            try
            {
                if (!mIsReady)
                    LoadAllMap();
                if (mUsedMapBuffer == null)
                {
                    var index = Random.Range(0, mMapDatas.Count);
                    mUsedMapBuffer = mMapDatas[index];
                }
                return mUsedMapBuffer;
            }
            catch (System.Exception e)
            {
                print(e.Message);
                return null;
            }
        }
    }

    private List<MapBuffer> mMapDatas = new List<MapBuffer>();
    private List<MapInfo> mMapInfos = new List<MapInfo>();

    private Random mRandom = new Random();

    private void Start()
    {
        LoadAllMap();
    }

    /// <summary>
    /// The index is read before LoadMapData needs the names, and mIsReady is set only after both
    /// finish without throwing.
    /// </summary>
    public void LoadAllMap()
    {
        if (mIsReady)
            return;
        LoadAllMapInfo(MapPath);
        LoadMapData();
        mIsReady = true;
    }

    private bool LoadAllMapInfo(string fileName)
    {
        var textAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        using (var reader = new StreamReader(textAsset.bytes.ToStream()))
        {
            string str;
            // Every line, an empty one included, becomes a resource name.
            while ((str = reader.ReadLine()) != null)
            {
                mMapInfos.Add(new MapInfo {name = str});
            }
        }
        return true;
    }

    private bool LoadMapData()
    {
        for (int j = 0; j < mMapInfos.Count; j++)
        {
            var name = mMapInfos[j].name;
            var buffer = new MapBuffer();
            var mapStream = (Resources.Load(name, typeof (TextAsset)) as TextAsset).bytes.ToStream();
            using (var bReader = new BinaryReader(mapStream))
            {
                var count = bReader.ReadInt32();
                buffer.count = count;
                for (int i = 0; i < count; i++)
                {
                    var bindType = bReader.ReadInt16();
                    buffer.bindType.Add(bindType);

                    var row = new MapRow();
                    row.leftItem = LoadOneMapItem(bReader);
                    row.midItem = LoadOneMapItem(bReader);
                    row.rightItem = LoadOneMapItem(bReader);
                    buffer.rows.Add(row);
                }
            }
            mMapDatas.Add(buffer);
        }

        return true;
    }

    private MapItem LoadOneMapItem(BinaryReader reader)
    {
        // An object initializer runs in written order, so the first short of a cell goes to
        // itemType and the second to groundType, while MapRead stores that first short as eat.
        return new MapItem() { itemType = reader.ReadInt16(), groundType = reader.ReadInt16(), h = reader.ReadInt16() };
    }
}
