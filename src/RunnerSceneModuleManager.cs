/*
 * Builds a runner level from a text asset of scene module records, spawns their prefabs under this
 * object, and reveals them group by group as the player reaches trigger points. Init picks which
 * level file to read, AddModule parses each '#'-separated line into a numbered group, and
 * LoadScene spawns every group over several frames with only group 0 active. After OnStartGame,
 * Update checks the player's distance to the current group's trigger, then shows the next group
 * and hides the one two behind. Boss mode hides the two newest groups, and each spawned Item is
 * counted into GameMessageMgr's totals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Globalization;


internal class RunnerSceneModuleManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently woken instance is the one returned.
    /// </summary>
    public static RunnerSceneModuleManager Instance;

    /// <summary>
    /// When false, Start and StartGenItem stop right after Init, and OnStartGame never turns on
    /// trigger checks.
    /// </summary>
    public bool useDynamicLoadScene = true;

    /// <summary>
    /// Maps an int group index to its SceneModuleGroup; AddModule fills it and every Init replaces
    /// it with an empty table.
    /// </summary>
    Hashtable moduleGroups;
    /// <summary>
    /// Highest group index added so far; -1 after Init, so StartLoadScene loops over nothing when
    /// no line was read.
    /// </summary>
    int maxIndex;
    /// <summary>
    /// Group whose trigger is being watched; it grows by one on each trigger hit, up to maxIndex.
    /// </summary>
    int currentGroup;

    public struct SceneModule
    {
        public string name;
        public int index;
        /// <summary>
        /// 0 loads from Prefabs/Road and any other value from Prefabs/Item; getCurrentTrigger also
        /// treats type 1 as the group's trigger.
        /// </summary>
        public int type;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
        /// <summary>
        /// Stays null until StartLoadScene spawns this module's prefab.
        /// </summary>
        public GameObject obj;
    }

    public struct SceneModuleGroup
    {
        /// <summary>
        /// Struct copies of a group share this list, so adding or replacing modules through a copy
        /// changes the stored group.
        /// </summary>
        public List<SceneModule> modules;
    }

    /// <summary>
    /// Copy of the first type-1 module in currentGroup; only its position is read.
    /// </summary>
    private SceneModule currentTrigger;
    private bool hasTrigger;

    bool startGame;

    bool mbIsInBossMode;

    [System.Serializable]
    public class items_t
    {
        public List<int> mItems;
    }

    /// <summary>
    /// Only the first entry's mItems is used, as the pool from which Init draws a random level id.
    /// </summary>
    public List<items_t> mDiff;

    /// <summary>
    /// When false, Start does nothing and loading waits for StartGenItem.
    /// </summary>
    public bool mbAuto = true;

    /// <summary>
    /// Level id used as the asset name Scenes/&lt;id&gt;; 0 means no level is loaded.
    /// </summary>
    private int mItemGroup;

    /// <summary>
    /// An explicit item_id wins, otherwise a random entry of mDiff[0].mItems, otherwise 0; e.g.
    /// mItems {3,5} and no id gives 3 or 5.
    /// </summary>
    public void Init(int item_id = -1)
    {
        maxIndex = -1;
        List<int> tmpList = new List<int>();
        if(mDiff.Count > 0)
        {
            tmpList= mDiff[0].mItems;
        }

        if (tmpList.Count <= 0 && item_id == -1)
        {
            mItemGroup = 0;
        }
        else
        {
            if (item_id == -1)
            {
                // The int overload of Random.Range excludes the upper bound, so r is always a
                // valid index.
                int r = Random.Range(0, tmpList.Count);
                mItemGroup = tmpList[r];
            }
            else
            {
                mItemGroup = item_id;
            }
        }
        moduleGroups = new Hashtable();
    }

    public Vector3 ToVector3(string info)
    {
        Vector3 v = new Vector3();

        // Drops the first and last characters (the brackets) and splits the rest on commas, e.g.
        // "(1.5,0,-2)" gives (1.5, 0, -2); fewer than three parts throws, and extra parts are
        // ignored.
        string info1 = info.Substring(1, info.Length - 2);
        string[] infos1 = info1.Split(',');

        // InvariantCulture keeps '.' as the decimal mark whatever the device locale is.
        v.x = float.Parse(infos1[0], CultureInfo.InvariantCulture);
        v.y = float.Parse(infos1[1], CultureInfo.InvariantCulture);
        v.z = float.Parse(infos1[2], CultureInfo.InvariantCulture);

        return v;
    }

    public Quaternion ToQuaternion(string info)
    {
        Quaternion q = new Quaternion();

        // Same bracket format with four parts read in x, y, z, w order and stored as given,
        // without normalizing.
        string info1 = info.Substring(1, info.Length - 2);
        string[] infos1 = info1.Split(',');

        q.x = float.Parse(infos1[0], CultureInfo.InvariantCulture);
        q.y = float.Parse(infos1[1], CultureInfo.InvariantCulture);
        q.z = float.Parse(infos1[2], CultureInfo.InvariantCulture);
        q.w = float.Parse(infos1[3], CultureInfo.InvariantCulture);

        return q;
    }

    /// <summary>
    /// Expects group#type#name#position#rotation#scale; a malformed number throws and stops the
    /// whole read loop.
    /// </summary>
    public void AddModule(string[] infos)
    {
        int groupIndex = int.Parse(infos[0]);

        SceneModule module = new SceneModule();
        module.index = groupIndex;
        module.type = int.Parse(infos[1]);
        module.name = infos[2];
        module.position = ToVector3(infos[3]);
        module.rotation = ToQuaternion(infos[4]);
        module.scale = ToVector3(infos[5]);

        if (groupIndex > maxIndex)
        {
            maxIndex = groupIndex;
        }

        SceneModuleGroup group;

        // The new group is stored before the module is added, which works because the stored copy
        // shares the same list.
        if (moduleGroups.ContainsKey(groupIndex))
        {
            group = (SceneModuleGroup)moduleGroups[groupIndex];
        }
        else
        {
            group = new SceneModuleGroup();
            group.modules = new List<SceneModule>();
            moduleGroups.Add(groupIndex, group);
        }

        group.modules.Add(module);
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (!mbAuto)
            return;

        Init();

        if (false == useDynamicLoadScene)
        {
            return;
        }
        else
        {
            TextAsset tex = Resources.Load<TextAsset>("Scenes/" + mItemGroup.ToString());

            if (mItemGroup == 0)
            {
                return;
            }

            if (tex == null)
            {
                return;
            }

            StreamReader sr = new StreamReader(new MemoryStream(tex.bytes));

            string line;
            // Lines that do not split into exactly six '#' fields are skipped, blank lines
            // included.
            while ((line = sr.ReadLine()) != null)
            {
                string[] infos = line.Split('#');
                if (infos.Length != 6)
                {
                    continue;
                }

                AddModule(infos);
            }

            sr.Close();
            sr.Dispose();

            // LoadScene only starts the coroutine, so the objects appear over the following
            // frames, after this method returns.
            LoadScene();

            // Tracking restarts at group 0 but stays idle until OnStartGame sets startGame.
            currentGroup = 0;

            startGame = false;

            getCurrentTrigger();
        }
    }

    /// <summary>
    /// Same loading path as Start, but it runs whatever mbAuto is and accepts a chosen level id.
    /// </summary>
    public void StartGenItem(int item_id = -1)
    {
        Init(item_id);

        if (false == useDynamicLoadScene)
        {
            return;
        }
        else
        {

            TextAsset tex = Resources.Load<TextAsset>("Scenes/" + mItemGroup.ToString());

            if (mItemGroup == 0)
            {
                return;
            }

            if(tex == null)
            {
                Debug.Log("123132131231231");
                return;
            }

            StreamReader sr = new StreamReader(new MemoryStream(tex.bytes));

            string line;
            while ((line = sr.ReadLine()) != null)
            {
                string[] infos = line.Split('#');
                if (infos.Length != 6)
                {
                    continue;
                }

                AddModule(infos);
            }

            sr.Close();
            sr.Dispose();

            LoadScene();

            currentGroup = 0;

            startGame = false;

            getCurrentTrigger();
        }
    }

    public void OnStartGame()
    {
        if (useDynamicLoadScene)
        {
            startGame = true;
        }
    }

    /// <summary>
    /// While enabled, Update skips trigger checks, so the visible groups stay frozen until boss
    /// mode ends.
    /// </summary>
    public void EnableBossMode(bool enable)
    {
        mbIsInBossMode = enable;
        if (mbIsInBossMode)
        {
            SetGroupActive(currentGroup - 1, false);
            SetGroupActive(currentGroup, false);
        }
        else
        {
            SetGroupActive(currentGroup - 1, true);
            SetGroupActive(currentGroup, true);
        }
    }

    IEnumerator StartLoadScene()
    {
        // Walks groups in index order and skips missing indices; group 0 objects stay active and
        // all later groups start hidden until Update reveals them.
        for (int i = 0; i <= maxIndex; ++i)
        {
            if (moduleGroups.ContainsKey(i))
            {
                SceneModuleGroup group = (SceneModuleGroup)moduleGroups[i];

                for (int j = 0; j < group.modules.Count; ++j)
                {
                    SceneModule module = group.modules[j];
                    
                    // Trigger modules only mark a position and get no object.
                    if (module.name != "Trigger")
                    {
                        string perfabPath;
                        if (module.type == 0)
                        {
                            perfabPath = "Prefabs/Road/" + module.name;
                        }
                        else
                        {
                            perfabPath = "Prefabs/Item/" + module.name;
                        }

                        Object perfabs = ItemResource.Instance.GetResource(perfabPath);

                        if (perfabs != null)
                        {

                            GameObject obj = Instantiate(perfabs) as GameObject;

                            obj.transform.parent = this.transform;
                            obj.transform.localPosition = module.position;
                            obj.transform.localRotation = module.rotation;
                            obj.transform.localScale = module.scale;

                            if (i > 0)
                            {
                                obj.SetActive(false);
                            }

                            module.obj = obj;
                            // Writes the struct back into the shared list so SetGroupActive can
                            // reach the object later.
                            group.modules[j] = module;

                            Item temp = obj.GetComponent<Item>();
                            if (temp != null)
                            {
                                RecordAllItem(temp.typeItem);
                            }

                            
                            // Yielding after each spawned object spreads the instantiation cost
                            // over frames.
                            yield return null;
                        }

                    }
                }
            }
        }

        // Runs only once every group has been spawned.
        AIAvoidCollision.ObstacleEnqueue(mItemGroup);
    }

    public void LoadScene()
    {
        StartCoroutine(StartLoadScene());
    }
    /// <summary>
    /// Unknown indices, including negative ones such as currentGroup-1 when currentGroup is 0, do
    /// nothing; modules whose object is not yet spawned are skipped.
    /// </summary>
    public void SetGroupActive(int groupIndex, bool active)
    {
        if (moduleGroups.ContainsKey(groupIndex))
        {
            SceneModuleGroup group = (SceneModuleGroup)moduleGroups[groupIndex];

            for (int j = 0; j < group.modules.Count; ++j)
            {
                SceneModule module = group.modules[j];
                if (module.name != "Trigger" && module.obj != null)
                {
                    module.obj.SetActive(active);
                }
            }
        }
    }

    /// <summary>
    /// If the group has no type-1 module, hasTrigger stays false and the level stops advancing.
    /// </summary>
    void getCurrentTrigger()
    {
        hasTrigger = false;
        if (moduleGroups.ContainsKey(currentGroup))
        {
            SceneModuleGroup group = (SceneModuleGroup)moduleGroups[currentGroup];
            for (int j = 0; j < group.modules.Count; ++j)
            {
                SceneModule module = group.modules[j];
                if (module.type == 1)
                {
                    currentTrigger = module;
                    hasTrigger = true;
                    return;
                }
            }
        }
    }

    void Update()
    {
        if (startGame && hasTrigger && !mbIsInBossMode)
        {
            Vector3 pos = MainPlayerController.Instance.transform.parent.transform.position;
            float distance = 10;
            // Axis-aligned box test: the player must be within 10 units of the trigger on every
            // axis, e.g. a trigger at (0,0,100) fires for z between 90 and 110.
            if (pos.x > currentTrigger.position.x - distance && pos.x < currentTrigger.position.x + distance
                && pos.y > currentTrigger.position.y - distance && pos.y < currentTrigger.position.y + distance
                && pos.z > currentTrigger.position.z - distance && pos.z < currentTrigger.position.z + distance)
            {
                // Cleared first so each trigger fires once; at the last group no new trigger is
                // looked up.
                hasTrigger = false;
                if (currentGroup < maxIndex)
                {
                    // E.g. advancing from group 3 hides group 1 and shows group 4, leaving groups
                    // 2, 3 and 4 visible.
                    SetGroupActive(currentGroup - 2, false);
                    currentGroup += 1;
                    SetGroupActive(currentGroup, true);

                    getCurrentTrigger();
                }
            }
        }
    }

    //记录关卡内产生的道具
    private void RecordAllItem(Item.TypeItem type)
    {
        // Maps each item type to a numeric id for counting; MysteriousTreasure and any unlisted
        // type are not counted.
        switch (type)
        {
            case Item.TypeItem.Coin:
                ItemRecord(702);
                break;
            case Item.TypeItem.CoinBag:
                ItemRecord(703);
                break;
            case Item.TypeItem.Magnet:
                ItemRecord(704);
                break;
            case Item.TypeItem.SpeedUpCard:
                ItemRecord(701);
                break;
            case Item.TypeItem.MysteriousTreasure:
                break;
            case Item.TypeItem.ColorfulWine:
                ItemRecord(706);
                break;
            case Item.TypeItem.AngelWings:
                ItemRecord(707);
                break;
        }
    }

    //记录类型为type的道具
    private void ItemRecord(int id)
    {
        // A new id starts at 1 and goes up by one for each spawned item.
        if (!GameMessageMgr.Instance.mItemAllMap.ContainsKey(id))
        {
            GameMessageMgr.Instance.mItemAllMap.Add(id, 1);
        }
        else
        {
            GameMessageMgr.Instance.mItemAllMap[id]++;
        }
    }
}
