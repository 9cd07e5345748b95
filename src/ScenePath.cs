/*
 * Moves the player along a linked chain of road pieces built by MapCreator, and adds one new piece
 * to the chain for each piece the player finishes. Reset picks the mode, builds the first pieces
 * with StartLoadNormal, or with StartLoadWar from the queue filled by SetWarList, and places the
 * player. Update then calls UpdateDistance each frame. UpdateDistance advances along
 * currentPlayerSpline, steps mPathNodes to the next node, queues the old one for scene destruction
 * and asks the Create*Scene method that matches mMapState for a new tail. The vine, fly, sink and
 * cloud roads park the main chain in the temp fields, run on their own chain and restore the main
 * chain on exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScenePath : MonoBehaviour
{
    public int InMiddleTag;
    /// <summary>
    /// Multiplied by Time.deltaTime to give the Quaternion.Lerp factor in UpdateDistance. Lerp
    /// clamps that factor to 1, so at 100 and 50 fps (100 × 0.02 = 2) the player snaps fully to the
    /// spline's orientation every frame. StopBoss sets it back to 100.
    /// </summary>
    public float _rotationSpeed = 100f;

    /// <summary>
    /// Head of the singly linked road chain: the node the player is on now. Following nextObj from
    /// here reaches mEndObj, the tail where new pieces are attached.
    /// </summary>
    public path_node_t mPathNodes;
    private path_node_t mPathCloudNodes;
    private path_node_t mEndCloudObj;

    //记录一开始出的的节点，当进入时空门，使用时空门的场景覆盖mPathNodes,mEndObj
    private path_node_t mPathTempNodes;
    /// <summary>
    /// Saved tail that goes with mPathTempNodes. There is only one saved pair, so entering a second
    /// special road before leaving the first overwrites the chain saved by the first.
    /// </summary>
    private path_node_t mEndTempObj;

    //相关特殊跑道判断
    public bool mIsInCloud = false;         //是否在云朵小路
    public bool mIsInVineRoad = false;      //空间穿越时空门
    public bool mIsInSinkRoad = false;      //是否在修理工具通道
    public bool mIsInFlyRoad = false;       //进入飞行跑道

    /// <summary>
    /// Tail of the main chain. Outside a pending branch, each Create*Scene call appends after it
    /// and moves it forward. UpdataNodeSceneTsf also walks it to the true tail after the spare
    /// chain is spliced on.
    /// </summary>
    public path_node_t mEndObj;
    /// <summary>
    /// Spare chain. Pieces built while mHasCha is set are linked here instead of after mEndObj, and
    /// setCurrentPlayerSpline splices this chain behind mEndObj once the player is on the MNT_CHA
    /// node.
    /// </summary>
    private path_node_t mFreeObj;
    /// <summary>
    /// Node the player left most recently. FindNodeByDistance uses it to look up to 10 units behind
    /// the player, and UpdateDistance queues it for destruction at the next node change.
    /// </summary>
    private path_node_t mOldbj;
    /// <summary>
    /// Chooses which Create*Scene method UpdateDistance calls to build the next piece.
    /// </summary>
    private MAP_STATE mMapState;
    /// <summary>
    /// Type of the node entered at the previous node change. UpdateDistance uses it to undo the
    /// MNT_TANTAN or MNT_QQ player states when the player enters the following node.
    /// </summary>
    private MAP_NODE_TYPE mLastNodeType;

    /// <summary>
    /// resetTimeSpeed puts the player's speed back to speed_step1.
    /// </summary>
    public float speed_step1 = 25;
    public float speed_step2 = 30;
    public float speed_step3 = 35;
    public float speed_step4 = 40;
    public float speed_step5 = 45;
    public float speed_step6 = 50;
    public float speed_step7 = 55;
    public float speed_step8 = 60;

    public float time_step1 = 45;
    public float time_step2 = 105;
    public float time_step3 = 180;
    public float time_step4 = 270;
    public float time_step5 = 340;
    public float time_step6 = 400;
    public float time_step7 = 490;
    public float time_step8 = 570;

    [HideInInspector]
    public Spline currentPlayerSpline;

    private Transform mTrans;

    /// <summary>
    /// Set in Awake, so the object that ran Awake last is the one other code reaches.
    /// </summary>
    public static ScenePath Instance;

    private float mTotalPlayerRunDistance;

    /// <summary>
    /// Which of the node's two splines the player runs on: PCT_CHA means splineCha, PCT_NORMAL
    /// means spline.
    /// </summary>
    private PLAYER_CHA_TYPE mPlayerIn;
    /// <summary>
    /// Set when an MNT_CHA node is appended and cleared when the player leaves an MNT_CHA node.
    /// While it is set, new pieces go to mFreeObj, and a player in the middle lane is pushed left
    /// or right on entering the node.
    /// </summary>
    private bool mHasCha;
    /// <summary>
    /// These flags are set when a node of the matching type is appended and cleared when the player
    /// leaves such a node. UpdateDistance checks mHasTantan and mHasQQ when the player enters a
    /// node.
    /// </summary>
    private bool mHasWan;
    private bool mHasTantan;
    private bool mHasQQ;

    /// <summary>
    /// Index into mDiffList that GenDiffValue reads.
    /// </summary>
    public int mSpeed;
    /// <summary>
    /// Last value handed out by GenDiffValue.
    /// </summary>
    public int mDiff;
    /// <summary>
    /// Passed to MapCreator when building group, Tantan and boss pieces. Reset sets it to 5 for
    /// MAP_STATE_XINSHOU and to 0 for normal runs; war runs keep the previous value.
    /// </summary>
    public int mStye;
    /// <summary>
    /// One string per item of the diff section of diff.ini, kept in file order.
    /// </summary>
    private List<string> mDiffList;
    /// <summary>
    /// Values from one randomly chosen group of mDiffList[mSpeed]; GenDiffValue hands out one per
    /// call.
    /// </summary>
    private Queue<int> mCurDiff;
    /// <summary>
    /// 总时间,用于计算速度
    /// </summary>
    private float mTimes;
    private float mSceneTimes;
    /// <summary>
    /// Progress counter for CreateGuoduScene. It goes 0, 2, 1 and then the map returns to
    /// MAP_STATE_NORMAL.
    /// </summary>
    private int mGuoProc;
    /// <summary>
    /// Nodes whose scenes the next ClearDelScene call destroys. Entries may be null.
    /// </summary>
    private List<path_node_t> mDelScenes;
    /// <summary>
    /// War pieces queued by SetWarList. StartLoadWar drains the queue and CreateWarScene takes one
    /// entry per node change.
    /// </summary>
    private Queue<scene_path_war_t> mWarList;
    private bool mbIsInBossMode;

    private bool mbWar;
    /// <summary>
    /// Makes the boss entry in setCurrentPlayerSpline fire only once for a run of MAP_STATE_BOSS
    /// nodes. A normal node clears it.
    /// </summary>
    private bool mIsInBossScene;
    /// <summary>
    /// Set by StopBoss. The next normal or Xinshou piece built without a pending branch is a Tantan
    /// piece, and then the flag is cleared.
    /// </summary>
    private bool mbHasBossPrize;
    public bool mBossHasCoinPrize;
    /// <summary>
    /// True while any of the vine, fly, sink or cloud roads is active. It is set on entry and
    /// cleared on exit.
    /// </summary>
    public bool mSpecialRoad;

    /// <summary>
    /// Distance run across all nodes in this run. FindNodeByDistance measures other distances
    /// against it.
    /// </summary>
    public float TotalPlayerRunDistance
    {
        get { return mTotalPlayerRunDistance; }
    }

    /// <summary>
    /// Offset along currentPlayerSpline on the current node. On each node change it is set to the
    /// distance that overshot the finished piece.
    /// </summary>
    private float mPlayerCurrentNodeDistance;
    //记录一开始出的的节点，当进入时空门，使用时空门的场景覆盖mPlayerCurrentNodeDistance
    private float mPlayerTempCurrentNodeDistance;

    public float PlayerCurrentNodeDistance
    {
        get { return mPlayerCurrentNodeDistance; }
    }

    /// <summary>
    /// Set by Reset and cleared by StopPlaying. It gates Update, the TimeSpeed loop and the chain
    /// destruction in DestroyAllScene.
    /// </summary>
    private bool mbPlaying;

    public bool IsPlaying
    {
        get { return mbPlaying; }
    }

    public path_node_t GetOldNode()
    {
        return mOldbj;
    }

    public int GetCurrentDiff()
    {
        return mDiff;
    }

    /// <summary>
    /// mbPlaying is cleared first because DestroyAllScene walks and destroys the chains only when
    /// it is false. Clearing it also ends the TimeSpeed loop on its next pass.
    /// </summary>
    public void StopPlaying()
    {
        mbPlaying = false;

        DestroyAllScene();
    }

    /// <summary>
    /// Registers the singleton and allocates the collections. Reset makes most of them again for
    /// each run, but mDiffList and mWarList are created only here, so Start and SetWarList depend
    /// on Awake having run.
    /// </summary>
    void Awake()
    {
        Instance = this;

        mPathNodes = null;
        mPathCloudNodes = null;
        mPathTempNodes = null;
        mOldbj = null;
        mHasCha = false;
        mPlayerIn = PLAYER_CHA_TYPE.PCT_NORMAL;
        mDelScenes = new List<path_node_t>();
        mCurDiff = new Queue<int>();
        mDiffList = new List<string>();
        mWarList = new Queue<scene_path_war_t>();
        mLastNodeType = MAP_NODE_TYPE.MNT_ZHI;
        mMapState = MAP_STATE.MAP_STATE_NORMAL;

        // The object survives scene loads, so Instance and its state carry over from one scene to
        // the next.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Reads diff.ini. If the file fails to load or has no diff section, mDiffList stays empty,
        // and indexing it in GenDiffValue throws.
        IniReader read = new IniReader("diff.ini");

        uint nsection_index;
        if (read.LoadFromFile() && read.FindSectionIndex("diff", out nsection_index))
        {
            uint ncount = read.GetSectionItemCount(nsection_index);
            for (uint i = 0; i < ncount; i++)
            {
                // Item values are appended in section order, so item i becomes the entry used when
                // mSpeed == i.
                mDiffList.Add(read.GetSectionItemValue(nsection_index, i));
            }
        }
    }

    public void SetWarList(int scene_type, Queue<int> scene, Queue<int> items)
    {

        // Logs the number of scenes before the counts are compared.
        Debug.Log("(ScenePath::SetWarList)"+scene.Count);

        // The counts must match because entries are paired by position. On a mismatch nothing is
        // dequeued and mWarList is left as it was.
        if (scene.Count != items.Count)
        {
            Debug.Log("(ScenePath::SetWarList)list count error");
            return;
        }

        // Drains both of the caller's queues. Each pair goes to the back of mWarList, after any
        // entries already there, and all pairs get the same scene_type.
        while(scene.Count > 0)
        {
            scene_path_war_t war = new scene_path_war_t();
            war.scenes = scene.Dequeue();
            war.item = items.Dequeue();
            war.scene_type = scene_type;

            mWarList.Enqueue(war);
        }
    }

    /// <summary>
    /// Hands out the next difficulty value. When the queue is empty, mDiffList[mSpeed] is split on
    /// ';' into groups, one group is picked at random and split on ',' into ints. For "1,2;3" the
    /// queue becomes either 1,2 or just 3. With 1,2 the next two calls return 1 and then 2, and
    /// only then is a new group drawn.
    /// </summary>
    private void GenDiffValue()
    {
        if (mCurDiff.Count <= 0)
        {
            string diff_str = mDiffList[mSpeed];
            string[] diff_str_list = diff_str.Split(';');

            // Random.Range with int arguments excludes the upper bound, so every group index from
            // 0 to Length - 1 can be picked.
            int i = Random.Range(0, diff_str_list.Length);
            string[] diffs = diff_str_list[i].Split(',');
            for (int j = 0; j < diffs.Length; j++)
            {
                // int.Parse throws on an empty or non-numeric item, such as the one a trailing
                // separator produces.
                mCurDiff.Enqueue(int.Parse(diffs[j]));
            }
        }

        mDiff = mCurDiff.Dequeue();
    }

    /// <summary>
    /// Starts a run in the given mode, and the order of steps matters. The road type is set to
    /// normal before loading, so StartLoadNormal builds at the origin. Old scenes are destroyed
    /// before new pieces are built. mTrans is cached before anything positions the player.
    /// setCurrentPlayerSpline needs the mPathNodes that the loader sets.
    /// </summary>
    public void Reset(MAP_STATE mode = MAP_STATE.MAP_STATE_NORMAL)
    {
        StopCoroutine("TimeSpeed");   // the last road's speed steps end with it (the guide's road has none)
        MapCreator.Instance._roadType = ROAD_TYPE.ROAD_NORMAL;
        MapCreator.Instance._SpecialRoadIndex = 0;
        mMapState = mode;

        mPathNodes = null;
        mPathCloudNodes = null;
        mPathTempNodes = null;
        mOldbj = null;
        mHasCha = false;
        mPlayerIn = PLAYER_CHA_TYPE.PCT_NORMAL;
        mDelScenes = new List<path_node_t>();
        mCurDiff = new Queue<int>();
        mLastNodeType = MAP_NODE_TYPE.MNT_ZHI;

        ItemResource.Instance.LoadPrefabs("item/item.ini");

        MapCreator.Instance.DestoryAllScene();
        mTrans = transform;
        if (mode == MAP_STATE.MAP_STATE_WAR)
        {
            // Consumes every entry queued by SetWarList. With nothing queued, mPathNodes stays
            // null and setCurrentPlayerSpline below dereferences it, so SetWarList has to run
            // before a war Reset.
            StartLoadWar();

            CameraPosition.Instance.SetFightStartPos();
        }
        else if (mode == MAP_STATE.MAP_STATE_XINSHOU)
        {
            mStye = 5;
            StartLoadNormal();
        }
        else
        {
            mStye = 0;
            StartLoadNormal();      //主要加载路径
        }
        setCurrentPlayerSpline();       //设置玩家基本路径

        CameraPosition.Instance.SetCamDir(true);

        //初始化 摄像机到目标
        if (mode != MAP_STATE.MAP_STATE_WAR)
        {
            CameraPosition.Instance.StartCamFollow(5);
        }

        mbPlaying = true;
        // mTimes, mSceneTimes and mGuoProc restart from zero in every mode.
        mTimes = 0;
        mSceneTimes = 0;
        mGuoProc = 0;

        if (mode != MAP_STATE.MAP_STATE_WAR && mode != MAP_STATE.MAP_STATE_XINSHOU)
        {
            // The speed ramp runs only in normal mode. War and Xinshou runs keep whatever speed
            // the player controller already has.
            StartCoroutine("TimeSpeed");
        }

        // Runs last because it needs the spline chosen above and the mMapState set at the top.
        InitPosition();
    }

    //进入云朵通道
    public void EnterVineRoad()
    {
        // Calls made while already on the vine road do nothing.
        if (!mIsInVineRoad)
        {
            mSpecialRoad = true;
            CloudTest.Instance.StartEnterCloud();
            mIsInVineRoad = true;
            // Set before StartLoadNormal, so the vine chain is built 1000 units above the player
            // instead of at the origin.
            MapCreator.Instance._roadType = ROAD_TYPE.ROAD_VINE;
            mPlayerTempCurrentNodeDistance = mPlayerCurrentNodeDistance;
            mPlayerCurrentNodeDistance = 0f;
            // The main chain's head and tail are parked here. StartLoadNormal then replaces
            // mPathNodes and mEndObj and clears mFreeObj and mOldbj.
            mPathTempNodes = mPathNodes;
            mEndTempObj = mEndObj;
            StartLoadNormal();

            mPlayerCurrentNodeDistance = 0f;
            setCurrentPlayerSpline();
            // Moves the player to the start of the new chain. The main chain's pieces are not
            // destroyed here.
            mTrans.position = currentPlayerSpline.GetPostionByDistance(0f);
            mTrans.rotation = currentPlayerSpline.GetOrientationByDistance(0f);
        }
        
    }

    //退出云朵通道
    public void ExitVineRoad()
    {
        // Acts only while on the vine road.
        if (mIsInVineRoad)
        {
            mSpecialRoad = false;
            mIsInVineRoad = false;
            MapCreator.Instance._roadType = ROAD_TYPE.ROAD_NORMAL;
            MapCreator.Instance._SpecialRoadIndex = 0;
            CloudTest.Instance.StartEnterCloud();
            // Restores the distance, head and tail saved on entry, so the player resumes at the
            // same point on the main chain. setCurrentPlayerSpline then picks the spline again for
            // that node.
            mPlayerCurrentNodeDistance = mPlayerTempCurrentNodeDistance;
            mPathNodes = mPathTempNodes;
            mEndObj = mEndTempObj;
            setCurrentPlayerSpline();
            // Called after switching back, so currentPlayerSpline already points into the main
            // chain.
            MapCreator.Instance.DestoryCloudScene();

            //添加无敌状态
            MainPlayerController.Instance.buffs.Enqueue(new Buff(BuffType.Invincible, 3, 0, 0, 0));
            //禁止按键和滑动的操作
            MainPlayerController.Instance.setPlayerCanControl(false);
        }
        
    }

    /// <summary>
    /// Builds a special road from MapCreator and makes it the current chain. CreateSpecialRoadPath
    /// fills sceneIds and otherSceneStrNames alongside the returned splines, so index i of all
    /// three belongs to one node. With a single spline only the first branch runs, so mEndObj and
    /// mEndTempObj keep their earlier values. Callers save mPlayerCurrentNodeDistance and set it to
    /// zero before calling.
    /// </summary>
    public void CreateSpecialRoad(ROAD_TYPE road_type)
    {
        List<string> otherSceneStrNames = new List<string>();
        List<int> sceneIds = new List<int>();
        Spline otherCurrentSpline = null;

        MAP_NODE_TYPE otherMapType = MAP_NODE_TYPE.MNT_ZHI;
        Transform roadPosTransform = new GameObject().transform;
        // The road is anchored 1000 units above the player's x and z. The temporary anchor object
        // is destroyed once the road is placed.
        roadPosTransform.position = new Vector3(mTrans.position.x, 1000f, mTrans.position.z);

        Spline[] splines = MapCreator.Instance.CreateSpecialRoadPath(roadPosTransform, sceneIds, otherSceneStrNames, road_type);
        // Holds the previous piece while the pieces are linked. This starting empty node is
        // replaced after the first pass.
        path_node_t splineNode = new path_node_t();

        for (int i = 0; i < splines.Length; i++)
        {
            path_node_t path_node_t_ = new path_node_t();
            path_node_t_.spline = splines[i];
            path_node_t_.scene_str = otherSceneStrNames[i];
            path_node_t_.sceneId = sceneIds[i];
            path_node_t_.mTsf = path_node_t_.spline.EndPointTransform;
            path_node_t_.type = MAP_NODE_TYPE.MNT_ZHI;
            path_node_t_.map_state = MAP_STATE.MAP_STATE_NORMAL;

            if (i == 0)
            {
                mPathTempNodes = mPathNodes;
                mPathNodes = path_node_t_;
            }
            else if (i == (splines.Length-1))
            {
                splineNode.nextObj = path_node_t_;  // the last piece follows the one before it too
                mEndTempObj = mEndObj;
                mEndCloudObj = path_node_t_;
                mEndObj = path_node_t_;
            }
            else
            {
                splineNode.nextObj = path_node_t_;
            }

            splineNode = path_node_t_;
        }

        // The new head decides the spline, and mPlayerIn and the boss and war checks are refreshed
        // for it too.
        setCurrentPlayerSpline();
        mTrans.position = currentPlayerSpline.GetPostionByDistance(0f);  // as EnterVineRoad (this also measures the first piece)
        GameObject.Destroy(roadPosTransform.gameObject);
    }

    /// <summary>
    /// Replaces the chain with two new group pieces, the second starting at the end of the first.
    /// mPathNodes points at the first and mEndObj at the second. Both are typed MNT_ZHI whatever
    /// MapCreator reports, and only the first spline of each group is used. mFreeObj and mOldbj are
    /// cleared, so no spare chain or look-behind node survives.
    /// </summary>
    public void StartLoadNormal()
    {
        int nScene = 0;
        Debug.Log("开始普通路段加载");

        // A new GameObject at the origin. For non-normal road types it is lifted to 1000 units
        // above the player. It is destroyed at the end, once both pieces are placed.
        Transform roadPosTransform = new GameObject().transform;

        if (MapCreator.Instance._roadType != ROAD_TYPE.ROAD_NORMAL)
        {
            roadPosTransform.position = new Vector3(mTrans.position.x, 1000f, mTrans.position.z);
        }

        path_node_t path_node_first = new path_node_t();
        string scene_Str = string.Empty;
        Spline otherCurrentSpline = null;
        MAP_NODE_TYPE otherMapType = MAP_NODE_TYPE.MNT_ZHI;
        path_node_first.spline = MapCreator.Instance.CreateGroupsPath(roadPosTransform, out nScene, mStye, ref scene_Str, ref otherCurrentSpline, ref otherMapType)[0];
        path_node_first.sceneId = nScene;
        path_node_first.scene_str = scene_Str;
        path_node_first.mTsf = path_node_first.spline.EndPointTransform;
        path_node_first.type = MAP_NODE_TYPE.MNT_ZHI;
        path_node_first.map_state = MAP_STATE.MAP_STATE_NORMAL;
        mPathNodes = path_node_first;

        path_node_t path_node_second = new path_node_t();
        string second_scene_Str = string.Empty;
        path_node_second.spline = MapCreator.Instance.CreateGroupsPath(path_node_first.mTsf, out nScene, mStye, ref second_scene_Str, ref otherCurrentSpline, ref otherMapType)[0];
        path_node_second.scene_str = second_scene_Str;
        path_node_second.sceneId = nScene;
        path_node_second.mTsf = path_node_second.spline.EndPointTransform;
        path_node_second.type = MAP_NODE_TYPE.MNT_ZHI;
        path_node_second.map_state = MAP_STATE.MAP_STATE_NORMAL;

        path_node_first.nextObj = path_node_second;

        mEndObj = path_node_second;
        mPathNodes = path_node_first;

        mFreeObj = null;
        mOldbj = null;

        GameObject.Destroy(roadPosTransform.gameObject);
    }

    /// <summary>
    /// Turns every queued war entry into a node, each starting at the end transform of the one
    /// before. The first node becomes mPathNodes and the last becomes mEndObj. Nodes are marked
    /// MAP_STATE_WAR, which makes setCurrentPlayerSpline set mbWar.
    /// </summary>
    public void StartLoadWar()
    {
        // The count is taken before the loop because Dequeue shrinks the queue during it.
        int count = mWarList.Count;
        for (int i = 0; i < count; i++)
        {
            if (mWarList.Count <= 1)
            {
                Debug.Log("(ScenePath::StartLoadWar)" + mWarList.Count);
            }
            scene_path_war_t war = mWarList.Dequeue();
            int scene = war.scenes;
            int item = war.item;
            int scene_type = war.scene_type;
            int nScene;
            string scene_Str = string.Empty;
            path_node_t path_node = new path_node_t();
            if (i == 0)
            {
                // The first war piece is anchored to a new GameObject at the origin.
                Transform go_tr = new GameObject().transform;
                path_node.spline = MapCreator.Instance.CreateWarPath(go_tr, out nScene, scene_type, scene, item, ref scene_Str);
            }
            else
            {
                path_node.spline = MapCreator.Instance.CreateWarPath(mEndObj.mTsf, out nScene, scene_type, scene, item, ref scene_Str);
            }
            
            path_node.scene_str = scene_Str;
            path_node.sceneId = nScene;
            path_node.mTsf = path_node.spline.EndPointTransform;
            path_node.type = MAP_NODE_TYPE.MNT_ZHI;
            path_node.map_state = MAP_STATE.MAP_STATE_WAR;

            if (i == 0)
            {
                mPathNodes = path_node;
            }

            // Links each new piece after the current tail and then makes it the tail.
            if (mEndObj != null)
            {
                mEndObj.nextObj = path_node;
            }
            mEndObj = path_node;
        }
    }

    /// <summary>
    /// Puts the speed target back to speed_step1, applies it to the player at once, then stops
    /// TimeSpeed. Nothing here starts TimeSpeed again.
    /// </summary>
    public void resetTimeSpeed()
    {
        Debug.Log("重置时间");
        end_speed = speed_step1;
        MainPlayerController.Instance.speed = end_speed;
        state = 0;
        mTimes = 0;
        StopCoroutine("TimeSpeed");
    }

    /// <summary>
    /// Target speed the player's speed climbs toward. TimeSpeed raises it, and AccelerateSpeed
    /// derives the animation speed from it.
    /// </summary>
    public float end_speed; // 当前速度
    private float time; // 计时器
    public int state; // 状态（速度档）
    /// <summary>
    /// False until readyCourtine has counted rot down. Until then Update does not move the player.
    /// </summary>
    public bool startIsReady;

    /// <summary>
    /// Speed ramp for normal runs, repeated while mbPlaying is true. Each pass moves the player's
    /// speed toward end_speed by 5 × deltaTime, or sets it equal once reached, and raises end_speed
    /// by deltaTime. Passes are spaced by five frame times, so at 60 fps (deltaTime ≈ 0.0167) a
    /// pass comes about every 0.083 s. end_speed then gains about 0.2 per second and the speed
    /// about 1 per second.
    /// </summary>
    IEnumerator TimeSpeed()
    {
        // Starts from the player's current speed, so the ramp continues from wherever the run
        // begins.
        end_speed = MainPlayerController.Instance.speed; // 当前速度
        state = 0; // 状态（速度档）

        while (mbPlaying)
        {
            // mTimes grows by one frame's deltaTime per pass, not by the time waited between
            // passes.
            mTimes += Time.deltaTime;

            if (MainPlayerController.Instance.speed < end_speed)
            {
                MainPlayerController.Instance.speed += 5 * Time.deltaTime;
            }
            else
            {
                // Setting the speed equal also pulls a speed above end_speed straight down to it.
                MainPlayerController.Instance.speed = end_speed;
            }
         
            // The check comes before the addition, so end_speed can pass 60 by one step before the
            // next pass clamps it.
            if (end_speed <= 60)
            {

                end_speed += Time.deltaTime; // 最基本的加速度
            }
            else
            {
                end_speed = 60;
            }

            yield return new WaitForSeconds(5 * Time.deltaTime);

        }
        yield return null;
    }

    /// <summary>
    /// Waits one frame at a time until the map state is normal or Xinshou and MapCreator reports no
    /// maps left. It then switches to MAP_STATE_BOSS, so the next piece built is a boss piece.
    /// </summary>
    IEnumerator CheckStartBoss()
    {
        while((mMapState != MAP_STATE.MAP_STATE_XINSHOU && mMapState != MAP_STATE.MAP_STATE_NORMAL) || MapCreator.Instance.GetMapCount() > 0)
        {
            yield return null;
        }

        mMapState = MAP_STATE.MAP_STATE_BOSS;
    }

    /// <summary>
    /// 这个函数主要是查看是否需要刷新boss道路标识符
    /// </summary>
    /// <param name="bo"></param>
    /// <returns></returns>
    private bool WhetherRefreshBossRoad(bool bo)
    {
        //如果是为true代表是立即刷新boss道路
        if (bo)
        {
            // An immediate switch needs only the normal state.
            return mMapState == MAP_STATE.MAP_STATE_NORMAL;
        }
        //如果是为false这代表着给机会让其他道路
        else
        {
            // Otherwise the switch also waits for MapCreator's map count to reach zero. If either
            // condition fails, StartBoss falls back to CheckStartBoss.
            return mMapState == MAP_STATE.MAP_STATE_NORMAL && MapCreator.Instance.GetMapCount() == 0;
        }
       
    }

    //boss来的时候需要改变速度
    //如果需要立即换成boss路线那么bo为true  如果道路的所有道路刷新完成之后添加boss道路那么bo为false
    public void StartBoss(bool ImmediatelyBeganToBossRoad = false)
    {
        // The boss road count restarts at zero for each fight.
        MapCreator.Instance.BossRoadCount = 0;
        mBossHasCoinPrize = false; // each fight lays its own road; the last fight's win does not
        if (WhetherRefreshBossRoad(ImmediatelyBeganToBossRoad))
        {
            mMapState = MAP_STATE.MAP_STATE_BOSS;

        }
        else
        {
            // Stopping by name first means at most one CheckStartBoss is waiting. That wait also
            // accepts the Xinshou state, which the immediate path does not.
            StopCoroutine("CheckStartBoss");
            StartCoroutine("CheckStartBoss");
        }
    }
    /// <summary>
    /// Ends the boss stage. Counting of the player run time resumes through m_pNeedPauseRumTime,
    /// the map goes back to normal generation, and mbHasBossPrize makes the next normal or Xinshou
    /// piece a Tantan piece. m_bNeedPauseRumTime, which gates the boss fight timer, is not changed
    /// here.
    /// </summary>
    public  void StopBoss(bool value)
    {
        Helper.Instance.m_pNeedPauseRumTime = false;
        mMapState = MAP_STATE.MAP_STATE_NORMAL;
        MapCreator.Instance._canEnterBossRoad = false;
		mbHasBossPrize = true;
        _rotationSpeed = 100;
    }

    /// <summary>
    /// 这个函数主要是计算玩家拾取了金币之后的运动速度
    /// </summary>
    public void AccelerateSpeed()
    {

        // Outside item mode, the animation speed is 0.04 × end_speed, capped at 2. end_speed 25
        // gives 1.0, 50 gives 2.0, and 60 gives 2.4, which is capped to 2.
        if (MainPlayerController.Instance.m_GameType != GAMETYPE.ITEM_MODE)
        {
    
            AnimationMgr.instance.m_fIncSpeed = 0;
            AnimationMgr.instance.m_anim.speed = 0.040f * end_speed;
            // DieSpeed takes the value before the cap, so it can go above 2 while m_fNorSpeed
            // cannot.
            AnimationMgr.instance.DieSpeed = AnimationMgr.instance.m_anim.speed;
            if (AnimationMgr.instance.m_anim.speed > 2)
            {

                AnimationMgr.instance.m_anim.speed = 2;
               
                AnimationMgr.instance.m_fNorSpeed = AnimationMgr.instance.m_anim.speed;
                Debug.Log("死亡1---" + AnimationMgr.instance.m_fNorSpeed);
            }
            else
            {
                AnimationMgr.instance.m_fNorSpeed = AnimationMgr.instance.m_anim.speed;
                Debug.Log("死亡2---" + AnimationMgr.instance.m_fNorSpeed);
            }

        }

    }

    /// <summary>
    /// Shows the tip and hides it two seconds later. Without a NormalMainSet instance nothing
    /// happens.
    /// </summary>
    public void showJiaSuTips()
    {
        //这里是显示加速的提示
        if (NormalMainSet.m_sInstance != null)
        {
            NormalMainSet.m_sInstance.JiaSuQianJinTips.SetActive(true);
            StartCoroutine(HideJiaSuTips());
        }
    }

    IEnumerator HideJiaSuTips()
    {
        yield return new WaitForSeconds(2);
        if (NormalMainSet.m_sInstance.JiaSuQianJinTips != null)
        {
            NormalMainSet.m_sInstance.JiaSuQianJinTips.SetActive(false);
        }

    }

    /// <summary>
    /// True only when there is a current node and it is an MNT_CHA node. An empty chain gives
    /// false.
    /// </summary>
    public bool IsInCha()
    {
        if (mPathNodes == null)
        {
            return false;
        }
        if (mPathNodes.type != MAP_NODE_TYPE.MNT_CHA)
        {
            return false;
        }
        return true;
    }

    public path_node_t GetCurrentNode()
    {
        return mPathNodes;
    }

    public float GetCurrentDis()
    {
        return mPlayerCurrentNodeDistance;
    }

    /// <summary>
    /// Puts the player on the current spline and starts both distance counters at the same value:
    /// 20 units in for war runs, 0 otherwise. Does nothing if no spline has been chosen yet.
    /// </summary>
    public void InitPosition()
    {
        if (currentPlayerSpline == null)
        {
            return;
        }

        if (mMapState == MAP_STATE.MAP_STATE_WAR)
        {
            mTotalPlayerRunDistance = mPlayerCurrentNodeDistance = 20;
            mTrans.position = currentPlayerSpline.GetPostionByDistance(mTotalPlayerRunDistance);
            mTrans.rotation = currentPlayerSpline.GetOrientationByDistance(mTotalPlayerRunDistance);
        }
        else
        {
            mTotalPlayerRunDistance = mPlayerCurrentNodeDistance = 0;
            mTrans.position = currentPlayerSpline.GetPostionByDistance(0);
            mTrans.rotation = currentPlayerSpline.GetOrientationByDistance(0);
        }
    }

    void OnEnable()
    {

    }

    void DestroyCloudScene()
    {
        if (!mIsInCloud)
        {
            path_node_t path_node_ = mPathTempNodes;
        }
    }

    /// <summary>
    /// Scenes of both chains are destroyed only once play has stopped. Pending deletions and the
    /// war queue are cleared either way.
    /// </summary>
    public void DestroyAllScene()
    {
        if (!mbPlaying)
        {
            path_node_t path_node_ = mPathNodes;
            // Walks from the current node along nextObj to the end of the chain and destroys each
            // node's scene by id.
            while (path_node_ != null)
            {
                MapCreator.Instance.DestoryScene(path_node_.sceneId);
                path_node_ = path_node_.nextObj;
            }

            // The spare chain is not linked to the main one until it is spliced on, so it is
            // walked separately.
            path_node_ = mFreeObj;
            while (path_node_ != null)
            {
                MapCreator.Instance.DestoryScene(path_node_.sceneId);
                path_node_ = path_node_.nextObj;
            }
        }

        ClearDelScene();
        mWarList.Clear();
        if (CoinCreator.Instance == null)
        {
            Debug.Log("CoinCreator NUll");
        }
    }

    /// <summary>
    /// Cancels a fly-road switch still waiting in DelayEnterFlyRoad and stops the combo energy
    /// drain.
    /// </summary>
    public void ResetData()
    {
        StopCoroutine("DelayEnterFlyRoad");

        if(NormalMainSet.m_sInstance)
            NormalMainSet.m_sInstance.StopReduceComboEnery();
    }

    //进入飞行场景
    public void EnterFlyRoadScene()
    {
        // The flags, buff clearing and flight start at once; DelayEnterFlyRoad swaps the road
        // itself 1.5 s later. The guide check after this block runs on every call, even when the
        // player is already on the fly road.
        if (!mIsInFlyRoad)
        {
            mSpecialRoad = true;
            mIsInFlyRoad = true;
            BuffProcessor.Instance.ClearAllBuffExpectMagnet();
            MainPlayerController.Instance.Flying(1000);
            NormalMainSet.m_sInstance.InitFlyRoadDate();

            StartCoroutine("DelayEnterFlyRoad");
        }
        if (!NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.FlyScene))
        {
            NewComerGuide.Instance.StartGuide(NewComerGuide.GuideState.FlyScene);
        }
    }

    /// <summary>
    /// Parks the main chain the same way EnterVineRoad does. The fly road type is set before
    /// StartLoadNormal, so the new chain is built 1000 units above the player. Unlike
    /// EnterVineRoad, the player is not moved to the new chain's start here.
    /// </summary>
    IEnumerator DelayEnterFlyRoad()
    {
        yield return new WaitForSeconds(1.5f);
        CloudTest.Instance.StartEnterCloud();
        MapCreator.Instance._roadType = ROAD_TYPE.ROAD_FLY;
        NormalMainSet.m_sInstance.EnterFlyRoad();
        mPlayerTempCurrentNodeDistance = mPlayerCurrentNodeDistance;
        mPlayerCurrentNodeDistance = 0f;
        mPathTempNodes = mPathNodes;
        mEndTempObj = mEndObj;
        StartLoadNormal();

        setCurrentPlayerSpline();

    }

    //退出飞行场景
    public void ExitFlyRoadScene()
    {
        // Restores the parked chain and distance and puts the player back to running.
        // FlyDownFromFlyRoad forces the fall 1.2 s later.
        if (mIsInFlyRoad)
        {
            mSpecialRoad = false;
            CloudTest.Instance.StartEnterCloud();

            mPlayerCurrentNodeDistance = mPlayerTempCurrentNodeDistance;
            mIsInFlyRoad = false;
            mPathNodes = mPathTempNodes;
            mEndObj = mEndTempObj;

            MapCreator.Instance._roadType = ROAD_TYPE.ROAD_NORMAL;
            setCurrentPlayerSpline();
            MapCreator.Instance.DestoryCloudScene();

            NormalMainSet.m_sInstance.HideFlyRoadPower();
            NormalMainSet.m_sInstance.ExitFlyRoad();

            MainPlayerController.Instance.ExitFlyRoad();
            StartCoroutine("FlyDownFromFlyRoad");           //飞行恢复跑动
            // Clears all buffs, including the magnet that was kept on entry.
            BuffProcessor.Instance.ClearAllBuff();
            
            //添加无敌状态
            MainPlayerController.Instance.buffs.Enqueue(new Buff(BuffType.Invincible, 3, 0, 0, 0));
        }
    }
    IEnumerator FlyDownFromFlyRoad()
    {
        yield return new WaitForSeconds(1.2f);
        MainPlayerController.Instance.ForceFallingDown();
    }
    //进入修理工具通道场景
    public void EnterSinkRoad()
    {
        // Saves the distance and sets it to zero here. CreateSpecialRoad then parks the chain and
        // builds the sink road above the player.
        if (!mIsInSinkRoad)
        {
            mSpecialRoad = true;
            mIsInSinkRoad = true;
            CloudTest.Instance.StartEnterCloud();
            mPlayerTempCurrentNodeDistance = mPlayerCurrentNodeDistance;
            mPlayerCurrentNodeDistance = 0f;
            mIsInSinkRoad = true;
            CreateSpecialRoad(ROAD_TYPE.ROAD_SINK);
        }
    }

    //退出修理工具通道场景
    public void ExitSinkRoad()
    {
        // Restores the distance, head and tail parked on entry and picks the spline again before
        // calling DestoryCloudScene.
        if (mIsInSinkRoad)
        {
            mSpecialRoad = false;
            mIsInSinkRoad = !mIsInSinkRoad;
            CloudTest.Instance.StartEnterCloud();
            mPlayerCurrentNodeDistance = mPlayerTempCurrentNodeDistance;
            mIsInSinkRoad = false;
            mPathNodes = mPathTempNodes;
            mEndObj = mEndTempObj;
            setCurrentPlayerSpline();
            MapCreator.Instance.DestoryCloudScene();

            //添加无敌状态
            MainPlayerController.Instance.buffs.Enqueue(new Buff(BuffType.Invincible, 3, 0, 0, 0));
        }
        
    }

    /// <summary>
    /// The flags are set at once; DelayEnterCloundScene builds the road and leaves it after 15 s.
    /// </summary>
    public void EnterCloudScene()
    {
        if (!mIsInCloud)
        {
            mSpecialRoad = true;
            mIsInCloud = true;
            StartCoroutine(DelayEnterCloundScene());
        }
    }

    /// <summary>
    /// Started from an IEnumerator, so everything before the wait runs inside the StartCoroutine
    /// call. ExitCloudScene checks mIsInCloud, so if the player has already left the cloud road,
    /// the timed exit does nothing.
    /// </summary>
    IEnumerator DelayEnterCloundScene()
    {
        NormalMainSet.m_sInstance.ShowComboEffect();
        BuffProcessor.Instance.ClearAllBuffExpectMagnet();
        CloudTest.Instance.StartEnterCloud();

        //映射新的路段
        mPlayerTempCurrentNodeDistance = mPlayerCurrentNodeDistance;
        mPlayerCurrentNodeDistance = 0;
        // CreateSpecialRoad parks the main chain but not the distance, which is why the distance
        // is saved just above.
        CreateSpecialRoad(ROAD_TYPE.ROAD_CLOUD);

        GameDataStatistics.Intance.EnterCloudCount();
        //这里等待15秒钟让其回到平时
        yield return new WaitForSeconds(15);
        ExitCloudScene();
    }

    /// <summary>
    /// Besides restoring the parked chain, resets the combo energy value, its slider and its text
    /// to zero.
    /// </summary>
    public void ExitCloudScene()
    {
        if (mIsInCloud)
        {
            mSpecialRoad = false;
            NormalMainSet.m_sInstance.IsTriggeCloud = false;
            NormalMainSet.m_sInstance.ComboEnergy = 0;
            NormalMainSet.m_sInstance.m_EnergyCombo.value = 0;
            NormalMainSet.m_sInstance.m_cloudadd.text = "0%";
            CloudTest.Instance.StartEnterCloud();
            mPlayerCurrentNodeDistance = mPlayerTempCurrentNodeDistance;
            mIsInCloud = false;
            mPathNodes = mPathTempNodes;
            mEndObj = mEndTempObj;
            setCurrentPlayerSpline();
            MapCreator.Instance.DestoryCloudScene();

            //添加无敌状态
            MainPlayerController.Instance.buffs.Enqueue(new Buff(BuffType.Invincible, 3, 0, 0, 0));
        }
        
    }

    /// <summary>
    /// Per-frame driver that runs only while playing, outside boss mode and while the player is
    /// alive. The two run-time counters have separate pause flags: entering a boss node sets both,
    /// and StopBoss clears only the first. Movement waits for startIsReady.
    /// </summary>
    void Update()
    {
        if ( Application.isPlaying && mbPlaying && !mbIsInBossMode && !MainPlayerController.Instance.IsDie)
        {
            if(!Helper.Instance.m_pNeedPauseRumTime)
                Helper.Instance.mPlayerRunTime += Time.deltaTime;

            if (!Helper.Instance.m_bNeedPauseRumTime)
                Helper.Instance.mBossFightRunTime += Time.deltaTime;

            // Despite the name, this holds the player's speed, not a time step; UpdateDistance
            // multiplies it by Time.deltaTime.
            float deltaTime = MainPlayerController.Instance.Speed;      //获得玩家当前速度
            if(startIsReady)
                UpdateDistance(deltaTime);                          //更新玩家一局游戏当中运行的速度

            // A new readyCourtine starts every frame until one sets startIsReady, so rot drops by
            // one per frame. Starting from 180, the start-up takes about 181 frames.
            if (!startIsReady)
                StartCoroutine("readyCourtine");
        }
    }

    /// <summary>
    /// Countdown used by readyCourtine. Each run adds it to the parent rotation's y component and
    /// then lowers it by one.
    /// </summary>
    public int rot = 180;
    /// <summary>
    /// Each run does one step, waits 0.2 s and ends. While rot is above zero it lowers rot and
    /// gives control back unless mNoControl is set. At zero it takes control away, sets
    /// startIsReady and stops every running readyCourtine by name.
    /// </summary>
    IEnumerator readyCourtine()
    {
        if (Player.MainPlayer.runModel.transform.parent!=null)
        {
            Player.MainPlayer.runModel.transform.parent.rotation = Quaternion.Euler(Player.MainPlayer.runModel.transform.parent.rotation.x, Player.MainPlayer.runModel.transform.parent.rotation.y + rot, Player.MainPlayer.runModel.transform.parent.rotation.z);
        }
        if (rot > 0)
        {
            rot--;
            if (!MainPlayerController.Instance.mNoControl)
            {
                MainPlayerController.Instance.setPlayerCanControl(true);
            }
        }
        else
        {
            MainPlayerController.Instance.setPlayerCanControl(false);
            startIsReady = true;
            StopCoroutine("readyCourtine");
        }
        yield return new WaitForSeconds(0.2f);
    }

    //设置玩家当前的运行路径
    private void setCurrentPlayerSpline()
    {
        
        // Reads mPathNodes without a null check, so every caller needs a current node.
        if (mPathNodes.type == MAP_NODE_TYPE.MNT_TANTAN)        //贪吃蛇路段，记录在字典里面的玩家单独移动的位置
        {
            MainPlayerController.Instance.SetMiddle();
        }
        if (mPathNodes.type != MAP_NODE_TYPE.MNT_ZHI)           //判断是否化身，如果是化身在平均的位置显示头顶烟雾
        {
            NormalMainSet.m_sInstance.CloseCloud = true;
        }
        else
        {
            if (NormalMainSet.m_sInstance != null)
            {
                NormalMainSet.m_sInstance.CloseCloud = false;
            }
        }
        // During a lane change, only Left with Middle and any other direction with Right are
        // expected; any other pair throws. The RoadPos checks below run afterwards and set
        // currentPlayerSpline again.
        if (MainPlayerController.Instance.isChangingRoad)         //变道之后，将当前运行的路径，改变为路径点最中心的轨迹
        {
            switch (MainPlayerController.Instance.currentDir)
            {
                case DirectionInput.Left:
                    switch (MainPlayerController.Instance.RoadPos)
                    {
                        case RoadPosition.Middle:
                            currentPlayerSpline = mPathNodes.spline;
                            mPlayerIn = PLAYER_CHA_TYPE.PCT_NORMAL;
                            break;
                        default:
                            throw new System.Exception();
                    }
                    break;
                default:
                    switch (MainPlayerController.Instance.RoadPos)
                    {
                        case RoadPosition.Right:
                            currentPlayerSpline = mPathNodes.splineCha;
                            mPlayerIn = PLAYER_CHA_TYPE.PCT_CHA;
                            break;
                        default:
                            throw new System.Exception();
                    }
                    break;
            }
        }
        // On the MNT_CHA node, the spare chain built while the branch was pending is hooked after
        // the tail and mFreeObj is emptied. UpdataNodeSceneTsf can then walk mEndObj onto that
        // chain.
        if (mPathNodes.type == MAP_NODE_TYPE.MNT_CHA)
        {
            mEndObj.nextObj = mFreeObj;
            mFreeObj = null;
        }
        // A middle-lane player on an MNT_CHA node takes the branch spline, and the queued scenes
        // are moved to the branch's end. Otherwise the main spline is used and the tail is only
        // walked forward.
        if (MainPlayerController.Instance.RoadPos == RoadPosition.Middle)
        {
            if (mPathNodes.type == MAP_NODE_TYPE.MNT_CHA)
            {
                currentPlayerSpline = mPathNodes.splineCha;
                mPlayerIn = PLAYER_CHA_TYPE.PCT_CHA;
                UpdataNodeSceneTsf(true);
            }
            else
            {
                currentPlayerSpline = mPathNodes.spline;
                mPlayerIn = PLAYER_CHA_TYPE.PCT_NORMAL;
            }
        }
        else               //判断玩家是否在路径的最中心（头顶上的时候）
        {
            currentPlayerSpline = mPathNodes.spline;
            mPlayerIn = PLAYER_CHA_TYPE.PCT_NORMAL;
            if (mPathNodes.type == MAP_NODE_TYPE.MNT_CHA)
            {
                UpdataNodeSceneTsf(false);
            }
        }

        // Entering the first boss node pauses the player run timer, resets the boss fight timer to
        // zero and tells the boss combat once. A normal node re-arms this for the next boss stage.
        if (mPathNodes.map_state == MAP_STATE.MAP_STATE_BOSS)
        {
            if (!mIsInBossScene)
            {
                mIsInBossScene = true;
                Helper.Instance.m_pNeedPauseRumTime = true;
                Helper.Instance.mBossFightRunTime = 0;
                Helper.Instance.m_bNeedPauseRumTime = true;
                BossLoader.Instance.bossCombat.OnEnterBossScene();
            }
        }
        else if (mPathNodes.map_state == MAP_STATE.MAP_STATE_NORMAL)
        {
            mIsInBossScene = false;
        }
        else if (mPathNodes.map_state == MAP_STATE.MAP_STATE_WAR)
        {
            mbWar = true;
        }
    }

    /// <summary>
    /// Walks mEndObj forward to the last node now reachable, which after the splice in
    /// setCurrentPlayerSpline is the end of the former spare chain. With hasCha, the node after the
    /// old tail moves to the old tail's branch end mTsfCha, and each later node moves to the mTsf
    /// of the node before it. Example: tail T with spare nodes A and B puts A at T.mTsfCha and B at
    /// A.mTsf, and leaves mEndObj = B.
    /// </summary>
    private void UpdataNodeSceneTsf(bool hasCha)
    {
        if (hasCha)
        {
            if (mEndObj.nextObj != null)
            {
                MapCreator.Instance.MoveScene(mEndObj.nextObj.sceneId, mEndObj.mTsfCha);
            }
        }
        while (mEndObj.nextObj != null)
        {
            mEndObj = mEndObj.nextObj;
            if (hasCha)
            {
                if (mEndObj.nextObj != null)
                {
                    MapCreator.Instance.MoveScene(mEndObj.nextObj.sceneId, mEndObj.mTsf);
                }
            }
        }
    }

    /// <summary>
    /// Destroys the scenes of the nodes queued in mDelScenes, skipping nulls, and empties the list.
    /// In item mode nothing is destroyed, but the list is still cleared.
    /// </summary>
    private void ClearDelScene()
    {
        for (int i = 0; i < mDelScenes.Count; i++)
        {
            if (mDelScenes[i] != null)
            {
                if (MainPlayerController.Instance.m_GameType != GAMETYPE.ITEM_MODE)
                {
                    MapCreator.Instance.DestoryScene(mDelScenes[i].sceneId);
                }
            }
        }
        mDelScenes.Clear();
    }

    /// <summary>
    /// Maps a run distance near the player to a node and an offset on that node, and returns false
    /// when it is out of reach. Behind the player it looks back at most 10 units, into the current
    /// node or the previous one in mOldbj. Ahead it looks at most 80 units, walking forward along
    /// nextObj. The ref arguments are written only on success.
    /// </summary>
    public bool FindNodeByDistance(float distance, ref path_node_t OtherCurrentSpline, ref float OtherCurrentSplineDis)
    {
        bool bResult = false;
        if (distance < mTotalPlayerRunDistance)
        {
            float DisSub = mTotalPlayerRunDistance - distance;
            if (DisSub > 10)
            {
                return bResult;
            }
            // Example: total 500, current offset 4 and distance 497 give DisSub 3, which lands
            // inside this node at offset 1. Distance 495 gives DisSub 5, so with a previous node
            // 30 long the result is that node at 30 - 1 = 29.
            if (mPlayerCurrentNodeDistance > DisSub)
            {
                OtherCurrentSpline = mPathNodes;
                OtherCurrentSplineDis = mPlayerCurrentNodeDistance - DisSub;
                bResult = true;
            }
            else if (mOldbj != null)
            {
                float DistanceSub = DisSub - mPlayerCurrentNodeDistance;

                if(DistanceSub > mOldbj.spline.Length)
                {
                    return bResult;
                }

                OtherCurrentSpline = mOldbj;
                OtherCurrentSplineDis = mOldbj.spline.Length - DistanceSub;
                bResult = true;
            }
        }
        else
        {
            path_node_t path_node_t_ = new path_node_t();
            // A distance equal to the total lands here with DisSub 0, which returns the current
            // node at the current offset.
            float DisSub = distance - mTotalPlayerRunDistance;

            if (DisSub > 80)
            {
                return bResult;
            }

            path_node_t_ = mPathNodes;
            // Example: current offset 10 on a node 30 long. DisSub 15 gives offset 25 on this
            // node. DisSub 40 gives 50, past its end, so the loop tests 50 - 30 = 20 against the
            // next node; if that node is 40 long, the result is that node at offset 20.
            if (DisSub + mPlayerCurrentNodeDistance < path_node_t_.spline.Length)
            {
                OtherCurrentSpline = path_node_t_;
                OtherCurrentSplineDis = DisSub + mPlayerCurrentNodeDistance;
                return true;
            }
            path_node_t_ = mPathNodes.nextObj;
            while (path_node_t_ != null)
            {
                // Each skipped node's length is subtracted from DisSub, so the remainder is
                // measured from the start of the node being tested. Running off the end of the
                // chain returns false.
                if (DisSub + mPlayerCurrentNodeDistance - mPathNodes.spline.Length > path_node_t_.spline.Length)
                {
                    DisSub -= path_node_t_.spline.Length;
                    path_node_t_ = path_node_t_.nextObj;
                }
                else
                {
                    OtherCurrentSpline = path_node_t_;
                    OtherCurrentSplineDis = DisSub + mPlayerCurrentNodeDistance - mPathNodes.spline.Length;
                    bResult = true;
                    break;
                }
            }

        }
        return bResult;
    }

    //更新棍子人移动距离
    private void UpdateDistance(float speed)
    {
        // Once the chain runs out, mPathNodes is null and movement stops here.
        if (mPathNodes == null)
            return;
        float split = speed * Time.deltaTime;                           //vΔt即是运动距离，每调用-次Update split记录这次updat运动的距离

        mPlayerCurrentNodeDistance += split;

        // When a piece is finished, the overshoot carries into the next one. Example: speed 30 at
        // deltaTime 0.02 moves 0.6; from 29.8 on a piece 30 long that reaches 30.4, so 0.4 becomes
        // the new offset.
        if (mPlayerCurrentNodeDistance >= currentPlayerSpline.Length)         //判断minecraft人是否跑完了这段路程
        {
            // Destroys the nodes queued at the previous node change before the old node is queued
            // now.
            ClearDelScene();
            float extra = mPlayerCurrentNodeDistance - currentPlayerSpline.Length;
            if (mPathNodes == null)
            {
                Debug.Log(1);
            }
            // Leaving an MNT_CHA node. The previous node is queued here but not destroyed until
            // the next node change, and mPlayerIn goes back to the normal spline.
            if (mHasCha && mPathNodes.type == MAP_NODE_TYPE.MNT_CHA)
            {
                mHasCha = false;

                if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
                {
                    // In item mode old nodes are queued only once MapCreator holds ten or more
                    // scenes, and ClearDelScene skips destruction in that mode.
                    if (MapCreator.Instance.m_Scenes.Count >= 10)
                    {
                        mDelScenes.Add(mOldbj);
                    }
                }
                else
                {
                    mDelScenes.Add(mOldbj);
                }
                mOldbj = mPathNodes;
                mPathNodes = mPathNodes.nextObj;

                mPlayerIn = PLAYER_CHA_TYPE.PCT_NORMAL;
            }
            else
            {
                // Leaving a Wan, Tantan or QQ node clears its flag, so another piece of that type
                // can be recorded.
                if (mPathNodes.type == MAP_NODE_TYPE.MNT_WAN)
                {
                    mHasWan = false;
                }
                else if (mPathNodes.type == MAP_NODE_TYPE.MNT_TANTAN)
                {
                    mHasTantan = false;
                }
                else if (mPathNodes.type == MAP_NODE_TYPE.MNT_QQ)
                {
                    mHasQQ = false;
                }
                if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
                {
                    if (MapCreator.Instance.m_Scenes.Count >= 10)
                    {
                        mDelScenes.Add(mOldbj);
                    }
                }
                else
                {
                    mDelScenes.Add(mOldbj);
                }
                mOldbj = mPathNodes;
                mPathNodes = mPathNodes.nextObj;
                // On this path the old node is queued and destroyed in the same node change.
                ClearDelScene();
            }
            if (mPathNodes != null)
            {
                mPlayerCurrentNodeDistance = extra;
                // One piece is appended for each piece finished, so the chain keeps the same
                // length ahead of the player. War mode appends nothing once its queue is empty.
                if (mMapState == MAP_STATE.MAP_STATE_NORMAL)         //如果是普通路段，创建下一个普通路段
                {
                    CreateNormalScene();
                }
                else if (mMapState == MAP_STATE.MAP_STATE_BOSS)
                {
                    CreateBossScene();
                }
                else if (mMapState == MAP_STATE.MAP_STATE_GUODU)
                {
                    CreateGuoduScene();
                }
                else if (mMapState == MAP_STATE.MAP_STATE_WAR)
                {
                    CreateWarScene();
                }
                else if (mMapState == MAP_STATE.MAP_STATE_XINSHOU)
                {
                    CreateXinshouScene();
                }

                // When the entered node has a pending special state: on MNT_CHA a middle-lane
                // player goes left or right at random (Random.Range(0, 2) gives 0 or 1), and on
                // Tantan or QQ the player is centred. Otherwise, leaving a Tantan or QQ node
                // undoes that state, and any other entry restarts the camera follow.
                if (mHasCha && mPathNodes.type == MAP_NODE_TYPE.MNT_CHA)     //判断出来的下一个路段是否有化身的可能，化身路段只能出现一次
                {
                    if (MainPlayerController.Instance.RoadPos == RoadPosition.Middle)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                            MainPlayerController.Instance.SetPlayerOnPos(RoadPosition.Left);
                        else
                            MainPlayerController.Instance.SetPlayerOnPos(RoadPosition.Right);
                    }
                }
                else if (mHasTantan && mPathNodes.type == MAP_NODE_TYPE.MNT_TANTAN)     //判断出来的下一个路段是否有化身的可能，化身路段只能出现一次
                {
                    MainPlayerController.Instance.SetPlayerOnPos(RoadPosition.Middle);
                }
                else if (mHasQQ && mPathNodes.type == MAP_NODE_TYPE.MNT_QQ)     //判断出来的下一个路段是否有化身的可能，化身路段只能出现一次
                {
                    MainPlayerController.Instance.HuaChan(true);
                    MainPlayerController.Instance.SetPlayerOnPos(RoadPosition.Middle);
                }
                else if (mLastNodeType == MAP_NODE_TYPE.MNT_TANTAN)
                {
                    MainPlayerController.Instance.Rolling(0);
                    MainPlayerController.Instance.ResetAniSpeed();
                }
                else if (mLastNodeType == MAP_NODE_TYPE.MNT_QQ)
                {
                    MainPlayerController.Instance.HuaChan(false);
                    MainPlayerController.Instance.ResetAniSpeed();
                }
                else
                {
                    CameraPosition.Instance.StartCamFollow(5);
                }
                // The spline is chosen only after the lane is set above, because
                // setCurrentPlayerSpline picks it from RoadPos.
                setCurrentPlayerSpline();           //设置玩家当前运行路径

                // Recorded after the checks above, so those checks compare the new node with the
                // one entered at the previous change.
                mLastNodeType = mPathNodes.type;

                mTotalPlayerRunDistance += split;
                mTrans.position = currentPlayerSpline.GetPostionByDistance(mPlayerCurrentNodeDistance);
                // While GameMessageMgr's isOnSevenRoad is set, orientation is left alone.
                // Otherwise it is blended toward the spline's orientation by _rotationSpeed ×
                // deltaTime.
                if (!GameMessageMgr.Instance.isOnSevenRoad)
                {
                    mTrans.rotation = Quaternion.Lerp(mTrans.rotation, currentPlayerSpline.GetOrientationByDistance(mPlayerCurrentNodeDistance), _rotationSpeed * Time.deltaTime);
                }
            }
        }
        else
        {
            mTotalPlayerRunDistance += split;
            mTrans.position = currentPlayerSpline.GetPostionByDistance(mPlayerCurrentNodeDistance);
            if (!GameMessageMgr.Instance.isOnSevenRoad)
            {
                mTrans.rotation = Quaternion.Lerp(mTrans.rotation, currentPlayerSpline.GetOrientationByDistance(mPlayerCurrentNodeDistance), _rotationSpeed * Time.deltaTime);
            }
        }
        // Snaps the yaw to whole degrees: the fraction is dropped, and 89, 179, 269 and 359 are
        // bumped up to the next quarter turn. Example: 179.7 becomes 179 and then 180, while 45.6
        // becomes 45. Pitch and roll are kept.
        int rotationZ = (int)System.Math.Truncate(transform.rotation.eulerAngles.y);
        if (rotationZ == 89  || rotationZ == 179 || rotationZ == 269 || rotationZ == 359 )
        {
            rotationZ = rotationZ + 1;
        }
        transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.eulerAngles.x, rotationZ, transform.rotation.eulerAngles.z));

    }

   

    /// <summary>
    /// Appends the next normal piece. While an MNT_CHA branch is pending, pieces go to the tail of
    /// the spare chain mFreeObj instead, the first one starting from the main tail's end, and only
    /// single-spline groups are accepted. Otherwise a pending boss prize gives a Tantan piece.
    /// Failing that, a one-spline group gives a plain node and a two-spline group gives a node with
    /// a branch in splineCha. Other group counts are logged.
    /// </summary>
    private void CreateNormalScene()        //创建ManeCraft人物的正常路段
    {
        if (mHasCha)
        {
            if (mFreeObj != null)
            {
                path_node_t free_node = mFreeObj;
                // Finds the spare chain's last node so the new piece continues from its end.
                while (free_node.nextObj != null)
                {
                    free_node = free_node.nextObj;
                }
                path_node_t path_node_ = new path_node_t();

                int nScene;
                string scene_Str = string.Empty;
                Spline otherCurrentSpline = null;
                MAP_NODE_TYPE otherMapType = MAP_NODE_TYPE.MNT_ZHI;
                Spline[] splines = MapCreator.Instance.CreateGroupsPath(free_node.spline.EndPointTransform, out nScene, mStye, ref scene_Str, ref otherCurrentSpline, ref otherMapType);
                if (splines.Length == 1)
                {
                    path_node_.spline = splines[0];
                    path_node_.scene_str = scene_Str;
                    path_node_.sceneId = nScene;
                    path_node_.nextObj = null;
                    path_node_.mTsf = path_node_.spline.EndPointTransform;
                    path_node_.mSplineCam = otherCurrentSpline;
                    path_node_.type = otherMapType;
                    path_node_.map_state = MAP_STATE.MAP_STATE_NORMAL;
                    free_node.nextObj = path_node_;
                }
                else
                {
                    Debug.Log(scene_Str);
                    Debug.Log("配置错误");
                }
            }
            else
            {
                path_node_t path_node_ = new path_node_t();
                int nScene;
                string scene_Str = string.Empty;
                Spline otherCurrentSpline = null;
                MAP_NODE_TYPE otherMapType = MAP_NODE_TYPE.MNT_ZHI;
                Spline[] splines = MapCreator.Instance.CreateGroupsPath(mEndObj.spline.EndPointTransform, out nScene, mStye, ref scene_Str, ref otherCurrentSpline, ref otherMapType);

                if (splines.Length == 1)
                {
                    path_node_.spline = splines[0];
                    path_node_.scene_str = scene_Str;
                    path_node_.sceneId = nScene;
                    path_node_.mTsf = path_node_.spline.EndPointTransform;
                    path_node_.mSplineCam = otherCurrentSpline;
                    path_node_.type = otherMapType;
                    path_node_.map_state = MAP_STATE.MAP_STATE_NORMAL;
                    path_node_.nextObj = null;
                    mFreeObj = path_node_;
                }
                else
                {
                    Debug.Log(scene_Str);
                    Debug.Log("配置错误");
                }
            }
        }
        else
        {
            path_node_t path_node_ = new path_node_t();
            if (mbHasBossPrize)
            {
                int nScene;
                string scene_Str = string.Empty;
                // Built with last argument 1 and marked MNT_TANTAN directly, with mHasTantan set,
                // so the player is centred on reaching it.
                path_node_.spline = MapCreator.Instance.CreateTantanPath(mEndObj.mTsf, out nScene, mStye, ref scene_Str, 1);
                path_node_.scene_str = scene_Str;
                path_node_.sceneId = nScene;
                path_node_.mTsf = path_node_.spline.EndPointTransform;
                path_node_.type = MAP_NODE_TYPE.MNT_TANTAN;
                path_node_.map_state = MAP_STATE.MAP_STATE_NORMAL;
                mHasTantan = true;
                mbHasBossPrize = false;

            }
            else
            {
                int nScene;
                string scene_Str = string.Empty;
                Spline otherCurrentSpline = null;
                MAP_NODE_TYPE otherMapType = MAP_NODE_TYPE.MNT_ZHI;

                if (mIsInCloud)
                { return; }    // the cloud road has its own pieces: no empty node after them
                else
                {
                    Spline[] splines = MapCreator.Instance.CreateGroupsPath(mEndObj.spline.EndPointTransform, out nScene, mStye, ref scene_Str, ref otherCurrentSpline, ref otherMapType);
                    if (splines.Length == 1)
                    {
                        path_node_.spline = splines[0];
                        path_node_.scene_str = scene_Str;
                        path_node_.sceneId = nScene;
                        path_node_.nextObj = null;
                        path_node_.mTsf = path_node_.spline.EndPointTransform;
                        path_node_.mSplineCam = otherCurrentSpline;
                        path_node_.type = otherMapType;
                        path_node_.map_state = MAP_STATE.MAP_STATE_NORMAL;
                    }
                    else if (splines.Length == 2)
                    {
                        // With two splines, the first is the main path. The second, whose end is
                        // stored in mTsfCha, is the branch that setCurrentPlayerSpline and
                        // UpdataNodeSceneTsf use for a middle-lane player.
                        path_node_.spline = splines[0];
                        path_node_.mTsf = splines[0].EndPointTransform;
                        path_node_.splineCha = splines[1];
                        path_node_.mTsfCha = splines[1].EndPointTransform;

                        path_node_.scene_str = scene_Str;
                        path_node_.sceneId = nScene;
                        path_node_.nextObj = null;
                        path_node_.mTsf = path_node_.spline.EndPointTransform;
                        path_node_.mSplineCam = otherCurrentSpline;
                        path_node_.type = otherMapType;
                        path_node_.map_state = MAP_STATE.MAP_STATE_NORMAL;
                    }
                    else
                    {
                        Debug.Log(scene_Str);
                        Debug.Log("配置错误");
                    }
                }

                // Records the type just appended. These flags drive the lane and state changes
                // when the player reaches the node.
                if (path_node_.type == MAP_NODE_TYPE.MNT_CHA)
                {
                    mHasCha = true;
                }
                else if (path_node_.type == MAP_NODE_TYPE.MNT_WAN)
                {
                    mHasWan = true;
                }
                else if (path_node_.type == MAP_NODE_TYPE.MNT_TANTAN)
                {
                    mHasTantan = true;
                }
                else if (path_node_.type == MAP_NODE_TYPE.MNT_QQ)
                {
                    mHasQQ = true;
                }
            }
            // The new node becomes the tail, so the next call builds from its end.
            mEndObj.nextObj = path_node_;
            mEndObj = path_node_;
        }
    }

    /// <summary>
    /// Appends a transition piece, on the main chain or the spare chain as in CreateNormalScene,
    /// passing mGuoProc as progress. Starting from 0, successive calls pass 0, 2 and 1. The third
    /// call returns the map to MAP_STATE_NORMAL and mGuoProc to 0, so a transition is three pieces
    /// long.
    /// </summary>
    private void CreateGuoduScene()
    {
        if (mHasCha)
        {
            if (mFreeObj != null)
            {
                path_node_t free_node = mFreeObj;
                while (free_node.nextObj != null)
                {
                    free_node = free_node.nextObj;
                }
                path_node_t path_node_ = new path_node_t();

                int nScene;
                string scene_Str = string.Empty;
                path_node_.spline = MapCreator.Instance.CreateGuoduPath(free_node.mTsf, out nScene, mGuoProc, ref scene_Str);
                path_node_.scene_str = scene_Str;
                path_node_.sceneId = nScene;
                path_node_.nextObj = null;
                path_node_.mTsf = path_node_.spline.EndPointTransform;
                path_node_.type = MAP_NODE_TYPE.MNT_ZHI;
                path_node_.map_state = MAP_STATE.MAP_STATE_GUODU;

                free_node.nextObj = path_node_;
            }
            else
            {
                path_node_t path_node_ = new path_node_t();

                int nScene;
                string scene_Str = string.Empty;
                path_node_.spline = MapCreator.Instance.CreateGuoduPath(mEndObj.mTsf, out nScene, mGuoProc, ref scene_Str);
                path_node_.scene_str = scene_Str;
                path_node_.sceneId = nScene;
                path_node_.mTsf = path_node_.spline.EndPointTransform;
                path_node_.type = MAP_NODE_TYPE.MNT_ZHI;
                path_node_.map_state = MAP_STATE.MAP_STATE_GUODU;

                mFreeObj = path_node_;
            }
        }
        else
        {
            path_node_t path_node_ = new path_node_t();

            int nScene;
            string scene_Str = string.Empty;
            path_node_.spline = MapCreator.Instance.CreateGuoduPath(mEndObj.mTsf, out nScene, mGuoProc, ref scene_Str);
            path_node_.scene_str = scene_Str;
            path_node_.sceneId = nScene;
            path_node_.mTsf = path_node_.spline.EndPointTransform;
            path_node_.type = MAP_NODE_TYPE.MNT_ZHI;
            path_node_.map_state = MAP_STATE.MAP_STATE_GUODU;

            mEndObj.nextObj = path_node_;
            mEndObj = path_node_;
        }
        // Checked after building, so CreateGuoduPath received the value from before this update.
        if (mGuoProc == 1)
        {
            mMapState = MAP_STATE.MAP_STATE_NORMAL;
            mGuoProc = 0;
        }
        else if (mGuoProc == 0)
        {
            mGuoProc = 2;
        }
        else if (mGuoProc > 1)
        {
            mGuoProc = 1;
        }
    }

    /// <summary>
    /// Appends a boss piece, on the spare chain while a branch is pending. Every piece is marked
    /// MAP_STATE_BOSS, which setCurrentPlayerSpline uses to start the boss scene when the player
    /// reaches the first one.
    /// </summary>
    private void CreateBossScene()
    {
        if (mHasCha)
        {
            if (mFreeObj != null)
            {
                path_node_t free_node = mFreeObj;
                while (free_node.nextObj != null)
                {
                    free_node = free_node.nextObj;
                }
                path_node_t path_node_ = new path_node_t();

                int nScene;
                string scene_Str = string.Empty;
                path_node_.spline = MapCreator.Instance.CreateBossPath(free_node.mTsf, out nScene, mStye, ref scene_Str);
                path_node_.scene_str = scene_Str;
                path_node_.sceneId = nScene;
                path_node_.nextObj = null;
                path_node_.mTsf = path_node_.spline.EndPointTransform;
                path_node_.type = MAP_NODE_TYPE.MNT_ZHI;
                path_node_.map_state = MAP_STATE.MAP_STATE_BOSS;

                free_node.nextObj = path_node_;
            }
            else
            {
                path_node_t path_node_ = new path_node_t();

                int nScene;
                string scene_Str = string.Empty;
                path_node_.spline = MapCreator.Instance.CreateBossPath(mEndObj.mTsf, out nScene, mStye, ref scene_Str);
                path_node_.scene_str = scene_Str;
                path_node_.sceneId = nScene;
                path_node_.mTsf = path_node_.spline.EndPointTransform;
                path_node_.type = MAP_NODE_TYPE.MNT_ZHI;
                path_node_.map_state = MAP_STATE.MAP_STATE_BOSS;

                mFreeObj = path_node_;
            }
        }
        else
        {
            path_node_t path_node_ = new path_node_t();

            int nScene;
            string scene_Str = string.Empty;
            path_node_.spline = MapCreator.Instance.CreateBossPath(mEndObj.mTsf, out nScene, mStye, ref scene_Str);
            path_node_.scene_str = scene_Str;
            path_node_.sceneId = nScene;
            path_node_.mTsf = path_node_.spline.EndPointTransform;
            path_node_.type = MAP_NODE_TYPE.MNT_ZHI;
            path_node_.map_state = MAP_STATE.MAP_STATE_BOSS;

            mEndObj.nextObj = path_node_;
            mEndObj = path_node_;
        }
    }

    /// <summary>
    /// Builds pieces the same way as CreateNormalScene, including the boss-prize Tantan piece and
    /// the two-spline branch, but without the cloud-road check.
    /// </summary>
    private void CreateXinshouScene()
    {
        if (mHasCha)
        {
            if (mFreeObj != null)
            {
                path_node_t free_node = mFreeObj;
                while (free_node.nextObj != null)
                {
                    free_node = free_node.nextObj;
                }
                path_node_t path_node_ = new path_node_t();

                int nScene;
                string scene_Str = string.Empty;
                Spline otherCurrentSpline = null;
                MAP_NODE_TYPE otherMapType = MAP_NODE_TYPE.MNT_ZHI;
                Spline[] splines = MapCreator.Instance.CreateGroupsPath(free_node.spline.EndPointTransform, out nScene, mStye, ref scene_Str, ref otherCurrentSpline, ref otherMapType);
                if (splines.Length == 1)
                {
                    path_node_.spline = splines[0];
                    path_node_.scene_str = scene_Str;
                    path_node_.sceneId = nScene;
                    path_node_.nextObj = null;
                    path_node_.mTsf = path_node_.spline.EndPointTransform;
                    path_node_.mSplineCam = otherCurrentSpline;
                    path_node_.type = otherMapType;
                    path_node_.map_state = MAP_STATE.MAP_STATE_NORMAL;

                    free_node.nextObj = path_node_;
                }
                else
                {
                    Debug.Log(scene_Str);
                    Debug.Log("配置错误");
                }
            }
            else
            {
                path_node_t path_node_ = new path_node_t();
                int nScene;
                string scene_Str = string.Empty;
                Spline otherCurrentSpline = null;
                MAP_NODE_TYPE otherMapType = MAP_NODE_TYPE.MNT_ZHI;
                Spline[] splines = MapCreator.Instance.CreateGroupsPath(mEndObj.spline.EndPointTransform, out nScene, mStye, ref scene_Str, ref otherCurrentSpline, ref otherMapType);
                if (splines.Length == 1)
                {
                    path_node_.spline = splines[0];
                    path_node_.scene_str = scene_Str;
                    path_node_.sceneId = nScene;
                    path_node_.mTsf = path_node_.spline.EndPointTransform;
                    path_node_.mSplineCam = otherCurrentSpline;
                    path_node_.type = otherMapType;
                    path_node_.map_state = MAP_STATE.MAP_STATE_NORMAL;
                    path_node_.nextObj = null;
                    mFreeObj = path_node_;
                }
                else
                {
                    Debug.Log(scene_Str);
                    Debug.Log("配置错误");
                }
            }
        }
        else
        {
            path_node_t path_node_ = new path_node_t();
            if (mbHasBossPrize)
            {
                int nScene;
                string scene_Str = string.Empty;
                path_node_.spline = MapCreator.Instance.CreateTantanPath(mEndObj.spline.EndPointTransform, out nScene, mStye, ref scene_Str, 1);
                path_node_.scene_str = scene_Str;
                path_node_.sceneId = nScene;
                path_node_.mTsf = path_node_.spline.EndPointTransform;
                path_node_.type = MAP_NODE_TYPE.MNT_TANTAN;
                path_node_.map_state = MAP_STATE.MAP_STATE_NORMAL;
                mHasTantan = true;
                mbHasBossPrize = false;

            }
            else
            {
                int nScene;
                string scene_Str = string.Empty;
                Spline otherCurrentSpline = null;
                MAP_NODE_TYPE otherMapType = MAP_NODE_TYPE.MNT_ZHI;
                Spline[] splines = MapCreator.Instance.CreateGroupsPath(mEndObj.spline.EndPointTransform, out nScene, mStye, ref scene_Str, ref otherCurrentSpline, ref otherMapType);
                if (splines.Length == 1)
                {
                    path_node_.spline = splines[0];
                    path_node_.scene_str = scene_Str;
                    path_node_.sceneId = nScene;
                    path_node_.nextObj = null;
                    path_node_.mTsf = path_node_.spline.EndPointTransform;
                    path_node_.mSplineCam = otherCurrentSpline;
                    path_node_.type = otherMapType;
                    path_node_.map_state = MAP_STATE.MAP_STATE_NORMAL;
                }
                else if (splines.Length == 2)
                {
                    path_node_.spline = splines[0];
                    path_node_.mTsf = splines[0].EndPointTransform;
                    path_node_.splineCha = splines[1];
                    path_node_.mTsfCha = splines[1].EndPointTransform;

                    path_node_.scene_str = scene_Str;
                    path_node_.sceneId = nScene;
                    path_node_.nextObj = null;
                    path_node_.mTsf = path_node_.spline.EndPointTransform;
                    path_node_.mSplineCam = otherCurrentSpline;
                    path_node_.type = otherMapType;
                    path_node_.map_state = MAP_STATE.MAP_STATE_NORMAL;
                }
                else
                {
                    Debug.Log(scene_Str);
                    Debug.Log("配置错误");
                }

                if (path_node_.type == MAP_NODE_TYPE.MNT_CHA)
                {
                    mHasCha = true;
                }
                else if (path_node_.type == MAP_NODE_TYPE.MNT_WAN)
                {
                    mHasWan = true;
                }
                else if (path_node_.type == MAP_NODE_TYPE.MNT_TANTAN)
                {
                    mHasTantan = true;
                }
                else if (path_node_.type == MAP_NODE_TYPE.MNT_QQ)
                {
                    mHasQQ = true;
                }
            }
            mEndObj.nextObj = path_node_;
            mEndObj = path_node_;
        }
    }

    /// <summary>
    /// Takes the next queued war entry and appends it like the other builders. With an empty queue
    /// it logs and appends nothing, so the road ends after the pieces already built.
    /// </summary>
    private void CreateWarScene()
    {
        if(mWarList.Count <= 0)
        {
            Debug.Log("(ScenePath::CreateWarScene)mWarList empty");
            return;
        }

        // Dequeued before the branch check, so the entry is used whether the piece goes to the
        // main chain or the spare chain.
        scene_path_war_t war = mWarList.Dequeue();

        int scene = war.scenes;
        int item = war.item;
        int scene_type = war.scene_type;
        if (mHasCha)
        {
            if (mFreeObj != null)
            {
                path_node_t free_node = mFreeObj;
                while (free_node.nextObj != null)
                {
                    free_node = free_node.nextObj;
                }
                path_node_t path_node_ = new path_node_t();

                int nScene;
                string scene_Str = string.Empty;
                path_node_.spline = MapCreator.Instance.CreateWarPath(free_node.mTsf, out nScene, scene_type, scene, item, ref scene_Str);
                path_node_.scene_str = scene_Str;
                path_node_.sceneId = nScene;
                path_node_.nextObj = null;
                path_node_.mTsf = path_node_.spline.EndPointTransform;
                path_node_.type = MAP_NODE_TYPE.MNT_ZHI;
                path_node_.map_state = MAP_STATE.MAP_STATE_WAR;

                free_node.nextObj = path_node_;
            }
            else
            {
                path_node_t path_node_ = new path_node_t();

                int nScene;
                string scene_Str = string.Empty;
                path_node_.spline = MapCreator.Instance.CreateWarPath(mEndObj.mTsf, out nScene, scene_type, scene, item, ref scene_Str);
                path_node_.scene_str = scene_Str;
                path_node_.sceneId = nScene;
                path_node_.mTsf = path_node_.spline.EndPointTransform;
                path_node_.type = MAP_NODE_TYPE.MNT_ZHI;
                path_node_.map_state = MAP_STATE.MAP_STATE_WAR;

                mFreeObj = path_node_;
            }
        }
        else
        {
            path_node_t path_node_ = new path_node_t();

            int nScene;
            string scene_Str = string.Empty;
            path_node_.spline = MapCreator.Instance.CreateWarPath(mEndObj.mTsf, out nScene, scene_type, scene, item, ref scene_Str);
            path_node_.scene_str = scene_Str;
            path_node_.sceneId = nScene;
            path_node_.mTsf = path_node_.spline.EndPointTransform;
            path_node_.type = MAP_NODE_TYPE.MNT_ZHI;
            path_node_.map_state = MAP_STATE.MAP_STATE_WAR;

            mEndObj.nextObj = path_node_;
            mEndObj = path_node_;
        }
    }

    /// <summary>
    /// Returns the point 200 units past the player's offset, measured on the current spline only.
    /// </summary>
    public void GetCurrentPos(ref float XPos,ref float YPos,ref float ZPos)
    {
        Vector3 m_pos = currentPlayerSpline.GetPostionByDistance(PlayerCurrentNodeDistance + 200);
        XPos = m_pos.x;
        YPos = m_pos.y;
        ZPos = m_pos.z;
    }
}
