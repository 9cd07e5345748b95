/*
 * Client side of the flying-vehicle network calls: buying, levelling up and choosing the current
 * vehicle. Each Send method wraps the id in a JSON object, sends it asynchronously under its route
 * and shows the network loading overlay. The handler registered for the same route in the
 * constructor hides the overlay again and applies the reply to FlyData, FlyCtrl, the money display
 * and the tips. The current-vehicle request keeps its id in a field until the reply arrives,
 * because that reply handler reads the id from the field and not from the message.
 */
using UnityEngine;
using MyNet;
using SimpleJSON;
using ALLGameTables;
class FlyNet
{
    /// <summary>
    /// Holds -1 until SendCurFly sets it. ReceiveCurrentFly applies it on success, and -1 at that
    /// point unloads the vehicle. A second SendCurFly before the first reply overwrites the stored
    /// id.
    /// </summary>
    private int m_WantUseFlyId = -1;
    /// <summary>
    /// Because the handlers are registered here, they exist only after the first access of
    /// m_Instance. Replies that arrive earlier reach no handler in this class.
    /// </summary>
    public FlyNet()
    {
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.ride.buy", ReceiveFlyBuy);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.ride.levelup", ReceiveFlyLevelUp);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.ride.setCurrent", ReceiveCurrentFly);
    }

    private static FlyNet _instance = null;
    /// <summary>
    /// Created lazily on first access, with no locking.
    /// </summary>
    public static FlyNet m_Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new FlyNet();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 发送购买飞行器消息
    /// </summary>
    /// <param name="Id"></param>
    public void SendBuyFly(int Id)
    {
        JSONObject jd = new JSONObject(JSONObject.Type.OBJECT);
        jd.AddField("id", Id);

        SocketClient.Instance.RequestAsyn("gamelogic.ride.buy", jd);
        Debug.Log("flyid"+Id);
        UIMgr.Instance.ShowNetLoading();
    }
    /// <summary>
    /// 发送飞行器升级信息
    /// </summary>
    /// <param name="Id"></param>
    public void SendLevelUpFly(int Id)
    {
        JSONObject jd = new JSONObject(JSONObject.Type.OBJECT);
        jd.AddField("id", Id);

        SocketClient.Instance.RequestAsyn("gamelogic.ride.levelup", jd);
        Debug.Log("flylevelupid" + Id);
        UIMgr.Instance.ShowNetLoading();
    }

    /// <summary>
    /// 发送更换飞行器信息
    /// </summary>
    /// <param name="Id"></param>
    public void SendCurFly(int Id)
    {
        m_WantUseFlyId = Id;
        JSONObject jd = new JSONObject(JSONObject.Type.OBJECT);
        jd.AddField("id", Id);

        SocketClient.Instance.RequestAsyn("gamelogic.ride.setCurrent", jd);
        UIMgr.Instance.ShowNetLoading();

    }



    private void ReceiveFlyBuy(int cmd,JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();
        if(j.HasField("result"))
        {
            // BuyUI is hidden for every reply that carries a result, whatever its value.
            int result = j.GetField("result").n;
            FlyUICtrl.m_pInstance.BuyUI.SetActive(false);
            if(result==0)
            {
                if (j.HasField("item"))
                {
                    JSONNode tm_jsonnode = j.GetField("item");
                    // All four fields must be present. Without them, a success reply does nothing
                    // beyond hiding BuyUI.
                    if (tm_jsonnode.HasField("ride_id") && tm_jsonnode.HasField("expire_time") && tm_jsonnode.HasField("forever") && tm_jsonnode.HasField("level"))
                    {
                        int ride_id = tm_jsonnode.GetField("ride_id").n;
                        int expire_time = tm_jsonnode.GetField("expire_time").n;
                        int forever = tm_jsonnode.GetField("forever").n;
                        int level = tm_jsonnode.GetField("level").n;
                        // The selected item is marked owned before FlyData records the ride. The
                        // detail panel is then refreshed and FlyUse is called.
                        FlyData.Instance.mItem.SetUnLock();
                        FlyData.Instance.SetCar(ride_id,expire_time,forever,level);

                        FlyCtrl.Instance.SetInfo(FlyData.Instance.mItem);
                        FlyCtrl.Instance.FlyUse();

                        // Both balances start from the local totals, and each is replaced only
                        // when the reply carries that field.
                        int coin = ScoreMgr.Instance.GetTotalCoin();
                        int diamond = ScoreMgr.Instance.GetTotalDaibi();
                        if (j.HasField("coin"))
                        {
                            coin = j.GetField("coin").n;
                        }
                        if (j.HasField("diamond"))
                        {
                            diamond = j.GetField("diamond").n;
                        }
                        MoneyControl.Instance.SetMoneyShow(coin, diamond);
                        NoticeWindowsController.Instance.ShowTips("购买成功!");
                    }
                }
            }
            // Result codes 1 to 3 each show their own tip. Any other non-zero code shows nothing.
            if(result == 1)
            {
                NoticeWindowsController.Instance.ShowTips("飞行器不存在!");
            }
            if(result == 2)
            {
                QRoleUICtrl.Instance.SetDiamondTipsShow("钻石不足,请充值后再试！");
            }
            if(result==3)
            {
                QRoleUICtrl.Instance.SetCoinTipsShow("金币不足，请充值后再试！");
            }

        }
        else
        {
            NoticeWindowsController.Instance.ShowTips("购买失败!");
        }
    }



    private void ReceiveFlyLevelUp(int cmd,JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();
        if (j.HasField("result"))
        {
            int result = j.GetField("result").n;
            Debug.Log("receivelevelup"+result);
            if(result==0)
            {
                SoundManager.instance.PlayingSound("LevelUp");
                // FlyData computes the new level; it is not read from the reply. The UI updates
                // only when SetCar returns true.
                int equip_id = FlyData.Instance.mItem.GetFlyID();
                int new_flylevel = FlyData.Instance.FlyLevelUp(equip_id); //等级更新
                if (FlyData.Instance.SetCar(equip_id, new_flylevel))
                {
                    NoticeWindowsController.Instance.ShowTips("升级成功!");
                    // The first level-up activates the effect object. Later level-ups restart its
                    // particle system, because the object is already active.
                    if (!QRoleUICtrl.Instance.CarLeveUpEffect.activeSelf)
                    {
                        QRoleUICtrl.Instance.CarLeveUpEffect.SetActive(true);
                    }
                    else
                    {
                        QRoleUICtrl.Instance.CarLeveUpEffect.GetComponent<ParticleSystem>().Play();
                    }
                    Debug.Log(new_flylevel);
                    FlyCtrl.Instance.SetInfo(FlyData.Instance.mItem);

                    int coin = ScoreMgr.Instance.GetTotalCoin();
                    int diamond = ScoreMgr.Instance.GetTotalDaibi();
                    if (j.HasField("coin"))
                    {
                        coin = j.GetField("coin").n;
                    }
                    if (j.HasField("diamond"))
                    {
                        diamond = j.GetField("diamond").n;
                    }
                    MoneyControl.Instance.SetMoneyShow(coin, diamond);
                }
            }
            // These codes differ from the buy reply: 2 means max level, 3 not enough diamonds and
            // 4 not enough coins. Code 1 shows nothing.
            if(result == 2)
            {
                NoticeWindowsController.Instance.ShowTips("已满级!");
                FlyCtrl.Instance.FlyFullLevelUIChange(FlyData.Instance.mItem);
            }
            if (result == 3)
            {
                QRoleUICtrl.Instance.SetDiamondTipsShow("钻石不足,请充值后再试！");
            }
            if (result == 4)
            {
                QRoleUICtrl.Instance.SetCoinTipsShow("金币不足，请充值后再试！");
            } 
        }
        else
        {
            NoticeWindowsController.Instance.ShowTips("升级失败!");
        }

    }

    private void ReceiveCurrentFly(int cmd,JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();
        if(j.HasField("result"))
        {
            int result = j.GetField("result").n;
            if(result==0)
            {
                //主角飞行器
                Player.MainPlayer.setRide(m_WantUseFlyId);
                // On success the stored id is applied to the player, then to Ride.curRideID, then
                // to FlyData. An id of -1 switches the panel to the not-in-use state.
                Ride.curRideID = m_WantUseFlyId;
                FlyData.Instance.cur_FlyId = Ride.curRideID;
                if (Ride.curRideID == -1)
                {
                    FlyCtrl.Instance.SetUnUse();
                }
                else
                {
                    FlyCtrl.Instance.SetUseOrUnload(FlyData.Instance.mItem);
                }
                NoticeWindowsController.Instance.ShowTips("设置成功!");
            }
            else 
            {
                NoticeWindowsController.Instance.ShowTips("设置失败!");
            }

        }

    }


}
