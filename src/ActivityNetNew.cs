/*
 * Keeps server activity data in a singleton that is created on first use, and its constructor
 * registers handlers for the activity list, announcement, prize and code replies. GetActivityList
 * sends the list request. ActivityListNetParse then rebuilds _dataList and, when the lobby has
 * asked for it, opens the activity UI and shows the announcement from the same payload. Prize and
 * code replies fill _activityAwardData, then either go to ActivityControlNew for display or update
 * the player's first-gift flags. The gift helpers look for entries whose _type is 6.
 */
using System.Collections.Generic;
using SimpleJSON;

public class ActivityNetNew
{
    private ActivityNetNew() {
        init();
    }

    private static ActivityNetNew _instance;

    public static ActivityNetNew Instance{
        get{
            if(_instance == null){
                _instance = new ActivityNetNew();
            }
            return _instance;
        }
    }

    public List<ActivityDataNew> _dataList;

    public AnnoutcedDataNew _annountcedData;

    public ActivityAwardDataNew _activityAwardData;

    public bool _isInAcitity;

    public bool _isCDKeyAward = false;

    /// <summary>
    /// Every reply replaces the whole list. A field is copied only if it is present, so a missing
    /// field keeps the ActivityDataNew default. begin_time and end_time are read without a check
    /// and joined into _time with a separator character.
    /// </summary>
    private void ActivityListNetParse(int cmd, JSONNode j) {
        UIMgr.Instance.HideNetLoading();

        Instance._dataList.Clear();

        if (j.HasField("activities")) {
            foreach (JSONNode activityJ in j.GetField("activities").list) {
                if (activityJ != null) {

                    ActivityDataNew activityData = new ActivityDataNew();

                    if (activityJ.HasField("activity_id")) {
                        activityData._activityId = activityJ.GetField("activity_id").n;
                    }

                    if (activityJ.HasField("title")) {
                        activityData._title = activityJ.GetField("title").str;
                    }

                    if (activityJ.HasField("type")) {
                        activityData._type = activityJ.GetField("type").n;
                    }

                    if (activityJ.HasField("value")) {
                        activityData._process = activityJ.GetField("value").n;
                    }

                    if (activityJ.HasField("state")) {
                        activityData._state = activityJ.GetField("state").n;
                    }

                    if (activityJ.HasField("describe")) {
                        activityData._describe = activityJ.GetField("describe").str;
                    }

                    activityData._time = activityJ.GetField("begin_time").str + "至" + activityJ.GetField("end_time").str;
                    
                    Instance._dataList.Add(activityData);
                }
            }
        }
        // The panel opens only from the lobby while neither the VIP view nor the shop view is up.
        // It opens once per _isShowActivity request, because the flag is cleared here; in every
        // other case the list is refreshed without showing anything.
        if (DaTingRootNode.Instance != null && VipControl.Instance == null && ShopDouDou.instance == null) {
            if (DaTingRootNode.Instance._isShowActivity) {
                DaTingRootNode.Instance._isShowActivity = false;
                UIMgr.Instance.ShowUI(UIMgr.UIType.Activity,UIMgr.ActionType.ScaleInBack);

                // The list reply also carries the announce object, so it is parsed here directly;
                // the cmd argument is not read. This call and the next both go through
                // ActivityControlNew.Instance, and here they run after ShowUI.
                AnnoumcementNetParse(1, j);
                ActivityControlNew.Instance.CreateActivityChild();
                _isInAcitity = true;
            }
        }
    }

    /// <summary>
    /// Title and content are reset first, so a reply with no announce object, or without either
    /// field, leaves empty text.
    /// </summary>
    private void AnnoumcementNetParse(int cmd, JSONNode j) {
        _annountcedData._title = string.Empty;
        _annountcedData._content = string.Empty;

        if (j.HasField("announce")) {
            JSONNode announceJ = j.GetField("announce");

            if (announceJ != null) {

                if (announceJ.HasField("title")) {
                    _annountcedData._title = announceJ.GetField("title").str;
                }

                if (announceJ.HasField("content")) {
                    _annountcedData._content = announceJ.GetField("content").str;
                }

                if (announceJ.HasField("begin_time")) {

                }

                if (announceJ.HasField("end_time")) {

                }
            }
        }

        ActivityControlNew.Instance.SetAnnoutcedContent();
    }

    /// <summary>
    /// getPrize and useCode replies both come here. Item ids and counts are rebuilt in the order
    /// the server sends them. _result keeps its previous value when the reply has no result field,
    /// and any nonzero result copies info into _keyIsNotRight.
    /// </summary>
    private void AwardNetParse(int cmd, JSONNode j) {
        _activityAwardData._itemsIds.Clear();
        _activityAwardData._counts.Clear();

    
        if (j.HasField("result")) {
            _activityAwardData._result = j.GetField("result").n;
        }
        if (_activityAwardData._result != 0) {
            _activityAwardData._keyIsNotRight = j.GetField("info").str;
        }
        if (j.HasField("itemIds")) {
            JSONArray itemIdJL = j.GetField("itemIds").list;
            for(int i = 0; i < itemIdJL.Count; i++){
                int itemId = itemIdJL[i].n;
                _activityAwardData._itemsIds.Add(itemId);
            }
        }
        if (j.HasField("counts")) {
            JSONArray countsJSR = j.GetField("counts").list;
            for(int i = 0; i < countsJSR.Count; i++){
                int count = countsJSR[i].n;
                _activityAwardData._counts.Add(count);
            }
        }
        UIMgr.Instance.HideNetLoading();
        // When no activity view exists, the reply updates the first-gift state instead. This
        // happens only once while isHaveRecive is false: the flag is set and the _type 6 entries
        // are removed.
        if (ActivityControlNew.Instance != null) {
            ActivityControlNew.Instance.ShowResult();                                   
        } else {
            if (!Player.MainPlayer.isHaveRecive) {
                Player.MainPlayer.isHaveRecive = true;
                ActivityNetNew.Instance.RemoveFirstGiftType();
            }
        }
    }

    /// <summary>
    /// The request carries no payload, and ActivityListNetParse hides the loading indicator shown
    /// here.
    /// </summary>
    public void GetActivityList() {
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.activity.list",null);
        UIMgr.Instance.ShowNetLoading();
    }

    /// <summary>
    /// Both flags come from the current list. For example, one entry with _type 6 and _state 0
    /// gives isHaveRecive false and isHaveBuyGift false. A list with no such entry leaves
    /// isHaveRecive true and isHaveBuyGift false.
    /// </summary>
    public void GetFirstGiftType() {
        Player.MainPlayer.isHaveBuyGift = false;
        Player.MainPlayer.isHaveRecive = true;
        foreach (ActivityDataNew activity in Instance._dataList) {
            if ((activity._type - 1) == 5) {
                Player.MainPlayer.isHaveRecive = false;
                if (activity._state == 1) {
                    Player.MainPlayer.isHaveBuyGift = true;
                }
            }
        }
    }

    public void RemoveFirstGiftType() {
        for(int i = 0; i < ActivityNetNew.Instance._dataList.Count; i++){
            if ((ActivityNetNew.Instance._dataList[i]._type - 1)== 5) {
                ActivityNetNew.Instance._dataList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Returns the id of the first entry with _type 6, or 0 when there is none.
    /// </summary>
    public int GetFirstGiftID() {
        foreach (ActivityDataNew activity in ActivityNetNew.Instance._dataList) {
            if ((activity._type - 1) == 5) {
                return activity._activityId;
            }
        }
        return 0;
    }

    /// <summary>
    /// Called from the constructor; getPrize and useCode share one parser.
    /// </summary>
    public void init() {
        _dataList = new List<ActivityDataNew>();

        _annountcedData = new AnnoutcedDataNew();
        _activityAwardData = new ActivityAwardDataNew();

        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.activity.list", ActivityListNetParse);
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.activity.announce", AnnoumcementNetParse);
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.activity.getPrize", AwardNetParse);
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.activity.useCode", AwardNetParse);
    }
}
