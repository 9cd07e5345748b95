/*
 * Routes server push messages into client state. The constructor registers one callback per push
 * name with GameMsgHandler, so registration happens the first time Instance is read. Each handler
 * checks that its expected fields exist and converts JSON numbers to int. It then writes them into
 * shared singletons such as ReadAllTables, ScoreMgr, MoneyControl, PlayerMessage and ClothNet, and
 * refreshes any view whose instance currently exists. The list-based handlers pair ids and
 * expiries by index.
 */
using UnityEngine;
using SimpleJSON;

using MyNet;

public class GameRefresh
{
    /// <summary>
    /// Assigned only inside Instance on first access; nothing else in the shown code sets or clears
    /// it.
    /// </summary>
    static GameRefresh _instance;
    public GameRefresh()
    {
        // Only Instance calls this constructor in the shown code; every extra construction would
        // call AddCustomHandler again for every push name.
        GameMsgHandler.Instance.AddCustomHandler("OnNewLevel", NewLevelCB);
        GameMsgHandler.Instance.AddCustomHandler("OnAddItems", OnAddItemCB);
        GameMsgHandler.Instance.AddCustomHandler("OnUpdatePlayer", OnUpdatePlayerCB);
        GameMsgHandler.Instance.AddCustomHandler("OnAddRoles", OnAddRolesCB);
        GameMsgHandler.Instance.AddCustomHandler("OnAddRides", OnAddRidesCB);
        GameMsgHandler.Instance.AddCustomHandler("OnAddPets", OnAddPetsCB);
        GameMsgHandler.Instance.AddCustomHandler("OnAddVips", OnAddVipsCB);
        GameMsgHandler.Instance.AddCustomHandler("OnAddEquips", OnAddEquips);
        GameMsgHandler.Instance.AddCustomHandler("OnDeleteFriend", OnDeleteFriendCB);
        GameMsgHandler.Instance.AddCustomHandler("OnLogout", OnLogoutCB);
    }

    public static GameRefresh Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameRefresh();
            }

            return _instance;
        }
    }
    /// <summary>
    /// Empty, but calling it through Instance forces construction, and with it handler
    /// registration, if that has not happened yet.
    /// </summary>
    public void Init()
    {

    }
    //等级载入
    void NewLevelCB(int cmd, JSONNode j)
    {
        // The level is stored only when the field is present, and ManageRoom is told only while
        // its instance is non-null.
        if (j.HasField("level"))
        {
            // The cast truncates toward zero, so a JSON value of 12.9 becomes 12; the same applies
            // to every numeric field in this class.
            int Level = (int)j.GetField("level").n;
            PlayerMessage.Instance.mCur_lv = Level;
            if (ManageRoom.Instance != null)
            {
                ManageRoom.Instance.NewLevelInPvp();
            }
        }
    }
    void OnAddItemCB(int cmd, JSONNode j)
    {
        if (j.HasField("items") && j.HasField("itemNums"))
        {
            JSONArray items = j.GetField("items").list;
            JSONArray itemNums = j.GetField("itemNums").list;
            // A missing, empty or mismatched pair of arrays drops the whole push; for example 3
            // ids with 2 counts applies nothing at all.
            if (items.Count == 0 || itemNums.Count == 0 || items.Count != itemNums.Count)
                return;
            for (int i = 0; i < items.Count; i++)
            {
                int id = (int)items[i].n;
                int num = (int)itemNums[i].n;

                // Each id is paired with the count at the same index; whether the count replaces
                // or adds to the bag entry is decided by SetShopBagList.
                ALLGameTables.ReadAllTables.Instance.SetShopBagList(id, num);
            }
            //刷新玩家票数信息
            ScoreMgr.Instance.SetSlotTicket(ALLGameTables.ReadAllTables.Instance.GetNumByShopID(600));//600是转盘票的道具  
        }
    }

    /// <summary>
    /// Every field is optional and applied on its own, so a push carrying only diamond leaves coin,
    /// exp and credit untouched.
    /// </summary>
    void OnUpdatePlayerCB(int cmd, JSONNode j)
    {
        if (j.HasField("coin"))
        {
            int coin = (int)j.GetField("coin").n;

            // Unity's implicit bool is false for a null or destroyed object, so the coin value is
            // dropped, not kept for later, when the panel is absent.
            if (MoneyControl.Instance)
            {
                MoneyControl.Instance.SetJinBiShow(coin);
            }

        }
        if (j.HasField("diamond"))
        {
            int diamond = (int)j.GetField("diamond").n;

            if (MoneyControl.Instance)
                MoneyControl.Instance.SetZhuanShiShow(diamond);
        }
        if (j.HasField("exp"))
        {
            int exp = (int)j.GetField("exp").n;
            // Experience is only stored here; no display is refreshed.
            PlayerMessage.Instance.mCur_exp = exp;


        }
        if (j.HasField("credit"))
        {
            int credit = (int)j.GetField("credit").n;
            ScoreMgr.Instance.SetTotalCredit(credit);
        }
    }

    void OnAddRolesCB(int cmd, JSONNode j)
    {
        if (j.HasField("roles") && j.HasField("expire_time"))
        {
            JSONArray roles = j.GetField("roles").list;

            JSONArray expires = j.GetField("expire_time").list;

            if (roles.Count == 0 || expires.Count == 0 || roles.Count != expires.Count)
                return;

            for (int i = 0; i < roles.Count; i++)
            {
                int id = (int)roles[i].n;

                int expire = (int)expires[i].n;
                // An expiry of 0 marks the role hidden (show 0); any other value, including a
                // negative one, marks it shown.
                int show = 1;
                if (expire == 0)
                    show = 0;
                ALLGameTables.ReadAllTables.Instance.SetRole(id, expire, show);
                // The table layer and QRoleData get the same id, expiry and show flag; RoleBuy and
                // the three -1 values are passed unchanged for every pushed role.
                QRoleData.Instance.SetRole(id, expire, show, (int)LERoleShowType.RoleBuy, -1, -1, -1);
            }
        }
    }

    void OnAddRidesCB(int cmd, JSONNode j)
    {
        if (j.HasField("rides") && j.HasField("expire_time"))
        {
            JSONArray cars = j.GetField("rides").list;

            JSONArray expires = j.GetField("expire_time").list;

            if (cars.Count == 0 || expires.Count == 0 || cars.Count != expires.Count)
                return;

            for (int i = 0; i < cars.Count; i++)
            {
                int id = (int)cars[i].n;

                // Unlike roles, the pushed ride expiry is multiplied by 3600 before storing, e.g.
                // 2 becomes 7200; 0 stays 0 and so still hides the ride.
                int expire = (int)expires[i].n * 3600;
                int show = 1;
                if (expire == 0)
                    show = 0;
                ALLGameTables.ReadAllTables.Instance.SetCar(id, expire, show);
                FlyData.Instance.AddCar(id, expire, show);
            }

            // The fly view is refreshed once after the whole batch, and only when its instance
            // exists.
            if (FlyCreateBigItem.Instance != null)
            {
                FlyCreateBigItem.Instance.UpdateFly();
            }
        }
    }

    void OnAddPetsCB(int cmd, JSONNode j)
    {
        if (j.HasField("pets") && j.HasField("expire_time"))
        {
            JSONArray pets = j.GetField("pets").list;

            JSONArray expires = j.GetField("expire_time").list;

            if (pets.Count == 0 || expires.Count == 0 || pets.Count != expires.Count)
                return;

            for (int i = 0; i < pets.Count; i++)
            {
                int id = (int)pets[i].n;

                // Same scaling by 3600 as for rides, e.g. 3 becomes 10800.
                int expire = (int)expires[i].n * 3600;
                int show = 1;
                if (expire == 0)
                    show = 0;
                // Always 1 for pets added through a push.
                int sign = 1;
                ALLGameTables.ReadAllTables.Instance.SetPet(id, expire, show, sign);
                QPetData.Instance.AddPet(id, expire, show);
            }
        }

        // This check sits outside the field check, so the pet view is refreshed on every OnAddPets
        // push, even one that was rejected above.
        if (QPetCreateBigItem.Instance != null)
        {
            QPetCreateBigItem.Instance.UpdatePet();
        }
    }

    void OnAddVipsCB(int cmd, JSONNode j)
    {
        // With no vip_validate_time field present, level 0 and value 0 are sent.
        int vip_level = 0;
        int value = 0;
        if (j.HasField("vip_validate_time1"))
        {
            vip_level = 1;
            value = (int)j.GetField("vip_validate_time1").n;

        }
        // Later checks overwrite earlier ones, so the highest-numbered field wins; fields 1 and 3
        // together give level 3 with field 3's value.
        if (j.HasField("vip_validate_time2"))
        {
            vip_level = 2;
            value = (int)j.GetField("vip_validate_time2").n;

        }
        if (j.HasField("vip_validate_time3"))
        {
            vip_level = 3;
            value = (int)j.GetField("vip_validate_time3").n;

        }
        if (VipControl.Instance)
            VipControl.Instance.SetVipDayShow(vip_level, value);
    }

    void OnAddEquips(int cmd, JSONNode j)
    {
        if (j.HasField("equipments") && j.HasField("expire_time"))
        {
            JSONNode equipments = j.GetField("equipments");
            JSONNode expires = j.GetField("expire_time");
            // Both fields must be JSON arrays; the loop is driven by equipments, so expires needs
            // at least as many entries.
            if (equipments != null && equipments.type == typeof(JSONArray) &&
                expires != null && expires.type == typeof(JSONArray))
            {
                for (int i = 0; i < equipments.list.Count; i++)
                {
                    int id = (int)equipments.list[i].n;
                    // Unlockequipments and ClothNet.expires are parallel lists: the id at index k
                    // has its expiry at expires[k], so both must change together.
                    if (ClothNet.Instance.Unlockequipments.Contains(id))
                    {
                        int index = ClothNet.Instance.Unlockequipments.IndexOf(id);
                        // For an id that is already unlocked, the pushed amount is added to the
                        // stored expiry, e.g. stored 100 plus pushed 50 gives 150.
                        ClothNet.Instance.expires[index] += (int)expires.list[i].n;
                        ALLGameTables.ReadAllTables.Instance.SetEquipmentShow(ClothNet.Instance.Unlockequipments[index], true, ClothNet.Instance.expires[index]);
                    }
                    else
                    {
                        // A new id is appended to both lists in the same step, keeping their
                        // indexes aligned; the table then receives the expiry that was just
                        // appended.
                        ClothNet.Instance.Unlockequipments.Add((int)equipments.list[i].n);
                        ClothNet.Instance.expires.Add((int)expires.list[i].n);
                        ALLGameTables.ReadAllTables.Instance.SetEquipmentShow((int)equipments.list[i].n, true, ClothNet.Instance.expires[ClothNet.Instance.expires.Count - 1]);
                    }

                }
            }
        }
    }

    void OnDeleteFriendCB(int cmd, JSONNode j)
    {
        if (j.HasField("friend_user_id"))
        {
            int id = (int)j.GetField("friend_user_id").n;
            // The friend is removed from AdminTools first, so the rebuilt scroll list reflects the
            // removal.
            AdminTools.Instance.DeleteFriend(id);
            if (FriendsController.Instance != null)
            {
                FriendsController.Instance.RefreshFriendScroll();
            }
        }
    }

    /// <summary>
    /// Steps run in a fixed order: the socket is closed, the notice is shown, cached message data
    /// is cleared, the UI switches to ZhuCe, and only then is the network startup run again.
    /// </summary>
    void OnLogoutCB(int cmd, JSONNode j)
    {
        SocketClient.Instance.Disconnect();
        NoticeWindowsController.Instance.ShowTips("网络中断，您的账号已经在其他地方登陆！");
        GameMsgHandler.Instance.ClearAllData();
        UIMgr.Instance.ChangeUI(UIMgr.UIType.ZhuCe);
        CheckEnv.Instance.StartGameNet();
    }
}
