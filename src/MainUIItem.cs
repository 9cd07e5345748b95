/*
 * Handles the pause button and the bamboo copter button. Start registers UseItem for pveUseItem
 * replies, and OnDestroy unregisters it. Pause acts only while the player is alive and in NORMAL
 * mode. The copter button sends a use request with item_id 400, and a reply with result 0 raises
 * the ItemMap count for 707 and queues a BambooCopter buff.
 */
using UnityEngine;
using MyNet;
using SimpleJSON;

public class MainUIItem : MonoBehaviour {

    public enum ItemType
    {
        Pause,
        BambooCoptor
    }

    public ItemType type;

    public void Start()
    {
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.gamepve.pveUseItem", UseItem);
    }

    void OnDestroy()
    {
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.gamepve.pveUseItem", UseItem);
    }

    public void OnClick()
    {
        if (type == ItemType.Pause && !MainPlayerController.Instance.IsDie)
        {
            if (MainPlayerController.Instance.m_GameType == GAMETYPE.NORMAL)
            {
                Helper.OnPauseGame();
            }
        }
        else if (type == ItemType.BambooCoptor)
        {
            SendMsg();
        }
    }

    void UseItem(int cmd, JSONNode j)
    {

        if (j.HasField("result"))
        {
            switch (j.GetField("result").n)
            {
                case 0:
                    // The first success adds key 707 with a count of 1, and later successes
                    // increment it.
                    if (!GameMessageMgr.Instance.ItemMap.ContainsKey(707))
                    {
                        GameMessageMgr.Instance.ItemMap.Add(707, 1);
                    }
                    else
                    {
                        GameMessageMgr.Instance.ItemMap[707]++;
                    }
                    MainPlayerController.Instance.buffs.Enqueue(new Buff(BuffType.BambooCopter, 10f,2));
                    break;
                // Results 1 and 2, and any other result, change nothing.
                case 1:
                    break;
                case 2:
                    break;
            }
        } 
    }

    void SendMsg()
    {
        JSONObject j = new JSONObject();
        j.AddField("item_id", 400);
        SocketClient.Instance.RequestAsyn("gamelogic.gamepve.pveUseItem", j);    
    }

} 
