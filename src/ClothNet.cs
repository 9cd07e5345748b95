/*
 * Client side of three equipment routes: listing owned pieces, buying the pending pieces and
 * setting the worn piece. A lazily created singleton registers one reply handler for all three
 * routes in its constructor. SendMsg stores the request kind in type, and ReceiveMsg dispatches on
 * that stored kind, so every reply is handled as the most recently sent request. The list reply
 * fills Unlockequipments and expires, which ClothSelected reads by shared index. The buy reply
 * updates money, tabs and worn parts, may chain into a role purchase, and clears the pending IDs
 * in ReadAllTables.
 */
using UnityEngine;
using System.Collections.Generic;
using MyNet;
using SimpleJSON;
using ALLGameTables;


public class ClothNet
{
    public enum ZhuangBeiMSG
    {
        List_ZhuangBei = 0,                 //装备列表
        Buy_Zhuangbei = 1,                  //购买装备
        SetCurrentZhuangBei
    }
    public ZhuangBeiMSG type = ZhuangBeiMSG.List_ZhuangBei;

    SocketClient _socketClient = SocketClient.Instance;

    /// <summary>
    /// Parallel lists: expires[i] is the expiry for Unlockequipments[i], which ClothSelected reads
    /// as seconds.
    /// </summary>
    public List<int> Unlockequipments = new List<int>();
    public List<int> expires = new List<int>();

    /// <summary>
    /// Set true only when a successful clothing purchase is followed by a role purchase request;
    /// every other outcome sets it false.
    /// </summary>
    public bool IsBuyClothSuccess;

	#region Instance

    static ClothNet _instance = null;
    /// <summary>
    /// Created on first access; the constructor registers with GameMsgHandler.Instance, so that
    /// handler must be usable by then.
    /// </summary>
    public static ClothNet Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ClothNet();
            }
            return _instance;
        }
    }
	#endregion

    //付费的装备id
    public int equipment_index_id;

    public int equipment_id;

    //角色名称索引
    public int role_index_id;


    public int Cloth_BuytotalMoney_Jinbi;

    public int Cloth_BuytotalMoney_Zhuanshi;

	/// <summary>
	/// All three routes share ReceiveMsg, and the reply's route plays no part in choosing a
	/// handler.
	/// </summary>
	public ClothNet()
	{
        type = ZhuangBeiMSG.List_ZhuangBei;
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.equipment.list", ReceiveMsg);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.equipment.buy", ReceiveMsg);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.equipment.setCurrent", ReceiveMsg);
    }

    /// <summary>
    /// Use this rather than SentMsg when the kind changes, since the stored type also decides how
    /// the reply is handled.
    /// </summary>
    public void SendMsg(ZhuangBeiMSG type)
    {
        this.type = type;
        SentMsg();
    }

    public void SentMsg()
    {
        switch (type)
        {
            case ZhuangBeiMSG.List_ZhuangBei:
                Require_ListZhuangBei();
                break;

            case ZhuangBeiMSG.Buy_Zhuangbei:
                Require_BuyZhuangBei();
                break;
            case ZhuangBeiMSG.SetCurrentZhuangBei:
                Require_SetCurZhuangBei();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The loading indicator is hidden first, then the reply is dispatched on the stored type; cmd
    /// passes through unchanged.
    /// </summary>
    private void ReceiveMsg(int cmd, JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();
        switch (type)
        {
            case ZhuangBeiMSG.List_ZhuangBei:
                Handle_ListZhuangBei(cmd, j);
                break;

            case ZhuangBeiMSG.Buy_Zhuangbei:
                Handle_BuyZhuangBei(cmd, j);
                break;
            case ZhuangBeiMSG.SetCurrentZhuangBei:
                Handle_SetCurZhuangBei(cmd, j);
                break;
            default:
                break;
        }
    }

    void Require_ListZhuangBei()
    {
        _socketClient.RequestAsyn("gamelogic.equipment.list", null);
        UIMgr.Instance.ShowNetLoading();
    }


    /// <summary>
    /// Builds an array from the non-zero pending IDs, e.g. hat 0, top 12 and trousers 30 give [12,
    /// 30]. When all three are zero, no request is sent, no loading indicator appears and a failure
    /// tip is shown instead.
    /// </summary>
    void Require_BuyZhuangBei()
    {
        JSONObject RequestObj = new JSONObject(JSONObject.Type.OBJECT);
        JSONObject Requestarr = new JSONObject(JSONObject.Type.ARRAY);
        int id01 = ReadAllTables.Instance.m_BuyTouBuID;
        int id02 = ReadAllTables.Instance.m_BuyShangYiID;
        int id03 = ReadAllTables.Instance.m_BuyXiaYiID;

        Debug.Log(id01 + "--" + id02 + "--" + id03);


        if (id01 != 0)
        {
            Requestarr.Add(id01);
        }
        if (id02 != 0)
        {
            Requestarr.Add(id02);
        }
        if (id03 != 0)
        {
            Requestarr.Add(id03);
        }

        if (Requestarr.Count > 0)
        {
            RequestObj.AddField("equipment_id", Requestarr);
            _socketClient.RequestAsyn("gamelogic.equipment.buy", RequestObj);
            UIMgr.Instance.ShowNetLoading();
        }
        else
        {
            NoticeWindowsController.Instance.ShowTips("购买失败!");
        }

        for (int i = 0; i < Requestarr.Count; i++)
        {
            Debug.Log("arr[i]" + Requestarr[i]);
        }
    }


    /// <summary>
    /// Sends the equipment ID from PlayerClothData; on success, Handle_SetCurZhuangBei records
    /// m_ClothCurItemID instead.
    /// </summary>
    void Require_SetCurZhuangBei()
    {
        JSONObject RequestObj = new JSONObject(JSONObject.Type.OBJECT);

        RequestObj.AddField("equipment_id", PlayerClothData.m_ClothCurEquipID);

        _socketClient.RequestAsyn("gamelogic.equipment.setCurrent", RequestObj);
        UIMgr.Instance.ShowNetLoading();
    }

    /// <summary>
    /// Both fields must exist and be arrays. Items pair by position, so the expiry array needs at
    /// least as many entries as the equipment array.
    /// </summary>
    void Handle_ListZhuangBei(int cmd, JSONNode j)
    {
        Unlockequipments.Clear();
        expires.Clear();
        if (j.HasField("equipments") && j.HasField("expire_time"))
        {
            JSONNode nodequipments = j.GetField("equipments");
            JSONNode nodexpires = j.GetField("expire_time");

            if (nodequipments != null
                && nodequipments.type == typeof(JSONArray))
            {
                if (nodexpires != null
                && nodexpires.type == typeof(JSONArray))
                {

                    for (int i = 0; i < nodequipments.list.Count; i++)
                    {
                        Unlockequipments.Add(nodequipments.list[i].n);
                        expires.Add(nodexpires.list[i].n);
                        ReadAllTables.Instance.SetEquipmentShow(nodequipments.list[i].n, true, expires[i]);
                    }

                    ReadAllTables.Instance.m_StartDaoJiShi = false;



                }
            }



        }

        // Forever items are added whether or not the reply was valid, each with its EquipTables
        // Time as expiry, and each is marked shown.
        foreach (var v in ReadAllTables.Instance.ItemTablesForever)
        {
            Unlockequipments.Add(v.Value.ID);

            int tmp = v.Value.EquipID;

            int xufeitime = ReadAllTables.Instance.EquipTables[tmp].Time;

            expires.Add(xufeitime);

            ReadAllTables.Instance.SetEquipmentShow(v.Value.ID, true, xufeitime);

        }

        UIMgr.Instance.HideNetLoading();
        // IsZB is set by FirstEnterJueSheAll.ReFresh, so a list requested from there opens the
        // role screen once it arrives.
        if (QRoleNet.m_Instance.IsZB)
        {
            UIMgr.Instance.ChangeUI(UIMgr.UIType.JiaoSeAll);
        }
    }

    /// <summary>
    /// Result 0 is success, 1 a general failure and 2 insufficient funds; any other value only
    /// hides the confirm dialog.
    /// </summary>
    void Handle_BuyZhuangBei(int cmd, JSONNode j)
    {
        if (j.HasField("result"))
        {
            int result = j.GetField("result").n;

            if (result != 0)
            {
                IsBuyClothSuccess = false;
            }
            QRoleUICtrl.Instance.buySure.SetActive(false);
            switch (result)
            {
                case 0:
                    int coinnum = ScoreMgr.Instance.GetTotalCoin();
                    int danum = ScoreMgr.Instance.GetTotalDaibi();
                    // Balances in the reply replace the local ones when present; otherwise
                    // ScoreMgr's totals are shown unchanged.
                    if (j.HasField("coin"))
                    {
                        coinnum = j.GetField("coin").n;
                    }
                    if (j.HasField("diamond"))
                    {
                        danum = j.GetField("diamond").n;
                    }
                    MoneyControl.Instance.SetMoneyShow(coinnum, danum);
                    // For each bought part, the equipment ID is mapped to its item ID and marked
                    // shown. The tab at the part's stored index is refreshed, and GetPartById
                    // records the piece as worn.
                    if (ReadAllTables.Instance.m_BuyTouBuID != 0)
                    {
                        int ItemIDTmp = ReadAllTables.Instance.EquipTables[ReadAllTables.Instance.m_BuyTouBuID].ItemID;
                        ReadAllTables.Instance.SetEquipmentShow(ItemIDTmp, true);
                        ChangeBuyManage.Instance.TouBuTab[ReadAllTables.Instance.m_ClothTouBuIndex].GetComponent<ClothSelected>().UpdateNameAndShuoMing(ItemIDTmp);
                        int Itemid = ItemIDTmp;
                        GetPartById(Itemid);
                    }

                    if (ReadAllTables.Instance.m_BuyShangYiID != 0)
                    {
                        int ItemIDTmp = ReadAllTables.Instance.EquipTables[ReadAllTables.Instance.m_BuyShangYiID].ItemID;
                        ReadAllTables.Instance.SetEquipmentShow(ItemIDTmp, true);
                        ChangeBuyManage.Instance.ShangYiTab[ReadAllTables.Instance.m_ClothShangYiIndex].GetComponent<ClothSelected>().UpdateNameAndShuoMing(ItemIDTmp);
                        int Itemid = ItemIDTmp;
                        GetPartById(Itemid);
                    }


                    if (ReadAllTables.Instance.m_BuyXiaYiID != 0)
                    {
                        int ItemIDTmp = ReadAllTables.Instance.EquipTables[ReadAllTables.Instance.m_BuyXiaYiID].ItemID;
                        ReadAllTables.Instance.SetEquipmentShow(ItemIDTmp, true);
                        ChangeBuyManage.Instance.XiaYiTab[ReadAllTables.Instance.m_ClothXiaYiIndex].GetComponent<ClothSelected>().UpdateNameAndShuoMing(ItemIDTmp);
                        int Itemid = ItemIDTmp;
                        GetPartById(Itemid);
                    }


                    int RoleID = BasePlayerCircle.Instance.GetCenterPlayerID() + 1;
                    // When the centred role is not the one marked for purchase, the flow ends with
                    // a success tip. Otherwise the role's EquipID goes through QRoleNet to buy the
                    // role next.
                    if (ReadAllTables.Instance.m_BuyRoleID != RoleID)
                    {
                        NoticeWindowsController.Instance.ShowTips("购买成功!");
                        IsBuyClothSuccess = false;
                        QRoleUICtrl.Instance.mClothBuyButton.gameObject.SetActive(false);
                    }
                    else
                    {
                        IsBuyClothSuccess = true;

                        int RoleId = BasePlayerCircle.Instance.GetCenterPlayerID() + 1;
                        int euqipID = ReadAllTables.Instance.RoleTables[RoleId].EquipID;

                        QRoleNet.m_Instance.SendBuyRole(euqipID);

                    }

                    ReadAllTables.Instance.m_NotEnoughMoney = false;
                    ChangeBuyManage.Instance.UpdateZhuangBan();


                    // Confirm commits the preview on the centred model, while the failure cases
                    // below call Cancel on every model.
                    Role.models[BasePlayerCircle.Instance.CenterPlayerID].Confirm();



                    ChangeBuyManage.Instance.HideClothButtonBuy();
                    // Pending IDs are cleared only after every use above, so a later buy request
                    // starts with none.
                    if (ReadAllTables.Instance.m_BuyTouBuID != 0)
                    {
                        ReadAllTables.Instance.m_BuyTouBuID = 0;
                    }

                    if (ReadAllTables.Instance.m_BuyShangYiID != 0)
                    {
                        ReadAllTables.Instance.m_BuyShangYiID = 0;
                    }

                    if (ReadAllTables.Instance.m_BuyXiaYiID != 0)
                    {
                        ReadAllTables.Instance.m_BuyXiaYiID = 0;
                    }

                    break;

                case 1:
                    ReadAllTables.Instance.m_NotEnoughMoney = false;
                    NoticeWindowsController.Instance.ShowTips("购买失败!");


                    // Every previewed model reverts, and the shortage flag is cleared because this
                    // failure is not about money.
                    for (int i = 0; i < ReadAllTables.Instance.m_RoleNum; i++)
                    {
                        Role.models[i].Cancel();
                    }
                    break;

                case 2:
                    // Flags the shortage and shows the top-up tip in QRoleUICtrl before reverting
                    // the previews.
                    ReadAllTables.Instance.m_NotEnoughMoney = true;
                    QRoleUICtrl.Instance.SetDiamondTipsShow("货币不足，请充值后再试！");
                    for (int i = 0; i < ReadAllTables.Instance.m_RoleNum; i++)
                    {
                        Role.models[i].Cancel();
                    }
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// On success, the current item is recorded as worn on the centred role; any other result
    /// reverts every model.
    /// </summary>
    void Handle_SetCurZhuangBei(int cmd, JSONNode j)
    {
        if (j.HasField("result"))
        {
            int result = j.GetField("result").n;
            if (result == 0)
            {
                int Itemid = PlayerClothData.m_ClothCurItemID;
                GetPartById(Itemid);
                Debug.Log("equipment_id" + Itemid);
            }
            else
            {
                for (int i = 0; i < ReadAllTables.Instance.m_RoleNum; i++)
                {
                    Role.models[i].Cancel();
                }


            }

        }
    }

    /// <summary>
    /// Linear search of the unlocked list; duplicate entries do not change the result.
    /// </summary>
    public bool IsInEquipLists(int itemid)
    {
        for (int i = 0; i < Unlockequipments.Count; i++)
        {
            if (Unlockequipments[i] == itemid)
            {

                return true;
            }

        }
        return false;

    }

    /// <summary>
    /// Part 1 is head, 2 cloth and 4 pants, the same codes as ClothSelected's grid types. Other
    /// parts, or a negative centre index from QRoleNet, leave both records untouched. Example: an
    /// item with Part 2 and centre index 1 sets Role_CurClothId and QRoleData.Roles[1].ClothId.
    /// </summary>
    public void GetPartById(int id)
    {
    int key = ReadAllTables.Instance.ItemTables[id].Part;
    int v = QRoleNet.m_Instance.GetCenterPlayerI();

        if (v > -1)
        {
            switch (key)
            {
                case 1:
                    PlayerClothData.Role_CurHeadId = id;
                    QRoleData.Roles[v].HeadId = id;
                    break;
                case 2:
                    PlayerClothData.Role_CurClothId = id;
                    QRoleData.Roles[v].ClothId = id;
                    break;
                case 4:
                    PlayerClothData.Role_CurPantsId = id;
                    QRoleData.Roles[v].PantsId = id;
                    break;
                default:
                    break;
            
            
            }
        }
    }

}
