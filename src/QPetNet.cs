/*
 * Sends three pet requests over the socket client (buy, level up and set current) and handles
 * their replies. The reply handlers are registered the first time m_Instance is read. Every send
 * shows the network-loading indicator, and every reply handler hides it before reading the integer
 * result code and updating QPetData, the pet and role UIs, the money display and the player.
 * Setting the current pet keeps state across the round trip: the wanted id is stored on send and
 * applied only on a success reply.
 */
using UnityEngine;

// 宠物协议处理
class QPetNet
{
    // 目标宠物，待服务器回应

    int m_WantUsePetId = -1;

    public QPetNet()
    {
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.pet.buy", this.ReceivePetBuy);
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.pet.levelup", this.ReceivePetLevelUp);
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.pet.setCurrent", this.ReceiveCurrentPet);
    }

    static QPetNet _instance = null;

    public static QPetNet m_Instance
    {
        get
        {
            // Creation is lazy, so the constructor's handler registration happens on first access
            // and replies are only handled once something has read m_Instance.
            if (_instance == null)
            {
                _instance = new QPetNet();
            }
            return _instance;
        }
    }

    // 发送购买宠物的请求
    public void SendBuyPet(int Id)
    {
        //参数接受 id
        JSONObject d = new JSONObject(JSONObject.Type.OBJECT);
        d.AddField("id", Id);
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.pet.buy", d);
        Debug.Log("petid" + Id);
        //等待
        UIMgr.Instance.ShowNetLoading();
    }

    // 发送宠物升级的请求
    public void SendLevelUpPet(int Id)
    {
        //参数接受 id
        JSONObject d = new JSONObject(JSONObject.Type.OBJECT);
        d.AddField("id", Id);
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.pet.levelup", d);
        Debug.Log("petlevelupid" + Id);
        //等待
        UIMgr.Instance.ShowNetLoading();
    }


    // 发送设置当前宠物的请求
    public void SendCurPet(int Id)
    {
        //参数接受 id
        m_WantUsePetId = Id;

        JSONObject d = new JSONObject(JSONObject.Type.OBJECT);
        d.AddField("id", Id);
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.pet.setCurrent", d);
        UIMgr.Instance.ShowNetLoading();
    }

    // 购买宠物
    void ReceivePetBuy(int cmd, SimpleJSON.JSONNode j)
    {
        // 关闭连接提示界面
        UIMgr.Instance.HideNetLoading();

        // 检查返回是否正常
        if (j.HasField("result"))
        {
            int result = j.GetField("result").n;//result为0的时候是购买成功，为1的时候是宠物id不存在,为2的时候是钻石不足，为3的时候是金币不足
			Debug.Log("receivebuy"+result);
            // The buy dialog closes for every result code, before the code is checked.
            QPetUICtrl.m_pInstance.BuyUI.SetActive(false);
            // 成功
            if (result == 0 && j.HasField("item"))
            {
                SimpleJSON.JSONNode node = j.GetField("item");
               
                // A success reply that lacks item, or any of these four fields, changes nothing
                // and shows no tip.
                if (node.HasField("pet_id") && node.HasField("expire_time") && node.HasField("forever") && node.HasField("level"))
                {
                    int petId = node.GetField("pet_id").n;
                    int expire_time = node.GetField("expire_time").n;
                    int forever = node.GetField("forever").n;
                    int level = node.GetField("level").n;
                    QPetData.Instance.SetPet(petId, expire_time, forever, level);
					QPetCtrl.m_pInstance.SetInfo (QPetData.Instance.mItem);
					QPetCtrl.m_pInstance.PetUse();
					int mCoin=ScoreMgr.Instance.GetTotalCoin();
					int mDiamond=ScoreMgr.Instance.GetTotalDaibi();
					// Coin and diamond totals fall back to ScoreMgr's totals when the reply omits
					// them, e.g. a reply with only coin updates coins and redisplays the stored
					// diamond total.
					if(j.HasField("coin"))
					{
						mCoin=j.GetField("coin").n;
					}
					if(j.HasField("diamond"))
					{
						mDiamond=j.GetField("diamond").n;
					}
                   
					MoneyControl.Instance.SetMoneyShow(mCoin,mDiamond);
					NoticeWindowsController.Instance.ShowTips("购买成功!");
                }
            }
            if (result == 1)
            {
                NoticeWindowsController.Instance.ShowTips("宠物不存在!");
            }
            if (result == 2)
            {
                QRoleUICtrl.Instance.SetDiamondTipsShow("钻石不足,请充值后再试！");
            }

            if (result == 3)
            {
                QRoleUICtrl.Instance.SetCoinTipsShow("金币不足，请充值后再试！");
            }
        }
        else
        {
            NoticeWindowsController.Instance.ShowTips("购买失败!");
        }
    }

    // 升级宠物
    void ReceivePetLevelUp(int cmd, SimpleJSON.JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();

        // 检查返回是否正常
        if (j.HasField("result"))
        {
            int result = j.GetField("result").n;
			Debug.Log("receivelevelup"+result);
            if (result == 0)//升级成功
            {
                SoundManager.instance.PlayingSound("LevelUp");
                // The pet being levelled is the one currently selected in QPetData, not an id read
                // from the reply. PetLevelUp gives the new remaining time, SetPet stores it, and
                // the UI updates only if SetPet returns true.
                int petId = QPetData.Instance.mItem.GetItemID();
                int leftTime = QPetData.Instance.PetLevelUp(petId);
                if (QPetData.Instance.SetPet(petId, leftTime))
                {
				
                    NoticeWindowsController.Instance.ShowTips("升级成功!");
                    // If the effect object is inactive it is activated; otherwise its
                    // ParticleSystem is played again, because the object is already active.
                    if (!QRoleUICtrl.Instance.PetLeveUpEffect.activeSelf)
                    {
                        QRoleUICtrl.Instance.PetLeveUpEffect.SetActive(true);
                    }
                    else
                    {
                        QRoleUICtrl.Instance.PetLeveUpEffect.GetComponent<ParticleSystem>().Play();
                    }
                   Debug.Log(leftTime);
                    QPetCtrl.m_pInstance.SetInfo(QPetData.Instance.mItem);

					int mCoin=ScoreMgr.Instance.GetTotalCoin();
					int mDiamond=ScoreMgr.Instance.GetTotalDaibi();
					if(j.HasField("coin"))
					{
						mCoin=j.GetField("coin").n;
					}
					if(j.HasField("diamond"))
					{
						mDiamond=j.GetField("diamond").n;
					}
                
					MoneyControl.Instance.SetMoneyShow(mCoin,mDiamond);
                }
            }
            // Result 1 and codes above 4 have no branch here, so they only hide the loading
            // indicator.
            if (result == 2)//最高级
            {
                NoticeWindowsController.Instance.ShowTips("已满级!");
                QPetCtrl.m_pInstance.PetFullLevelUIChange(QPetData.Instance.mItem);
            }

            if (result == 3)
            {
                QRoleUICtrl.Instance.SetDiamondTipsShow("钻石不足，请充值后再试！");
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

    // 设置当前使用的宠物
    void ReceiveCurrentPet(int cmd, SimpleJSON.JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();

        // 检查返回是否正常
        if (j.HasField("result"))
        {
            int result = j.GetField("result").n;
            if (result == 0)
            {
                // The stored id is applied to the player, Pet and QPetData only now, after the
                // server confirms it.
                Player.MainPlayer.setPet(m_WantUsePetId);
                Pet.curPetID = m_WantUsePetId;
                QPetData.Instance.cur_PetId = Pet.curPetID;
                NoticeWindowsController.Instance.ShowTips("设置成功!");
                if (Pet.curPetID == -1)//如果是卸载了
                {
                    QPetCtrl.m_pInstance.SetUnUse();
                }
                else//否则为其他情况
                {
                    QPetCtrl.m_pInstance.SetUseOrUnload(QPetData.Instance.mItem);
                }
            }
            else
            {
                // On failure the pending id is cleared; a reply with no result field leaves it as
                // sent and shows nothing.
                m_WantUsePetId = -1;
                NoticeWindowsController.Instance.ShowTips("设置失败!");
            }
        }
    }
}
