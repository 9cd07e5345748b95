/*
 * Drives the bamboo copter skill button. Init caches its sprite and label and registers a
 * pveUseItem reply handler only on the first call; each call then resets the position, icon and
 * count, hiding the price block when the count is positive. OnClick sends a use request with the
 * stored item id and sets a flag. A successful reply decrements the local shop count for 300 once
 * for that flagged click, records statistics, queues the buff and hides the button.
 */
using UnityEngine;
using MyNet;
using SimpleJSON;

public class SkillUIItem : MonoBehaviour
{
    private int mSkillItemID;
    private string mIconName;

    private UISprite mImage;
    private UILabel mLabel;

    bool mIsInit;
    private System.Action mAfterDisappearAction;
    private float mElapTime;

    private Vector3 mPos = new Vector3(-260, 100, 0);
    private bool _isBootCapter = false;
    public void Init(int skill_ItemID, string iconName, int count)
    {

        // Repeated Init calls register the handler only once, and OnDestroy removes it.
        if (!mIsInit)
        {
            mIsInit = true;
            mImage = GetComponent<UISprite>();
            mLabel = transform.Find("Label").GetComponent<UILabel>();

            GameMsgHandler.Instance.AddCustomHandler("gamelogic.gamepve.pveUseItem", UseItem);
        }

        mElapTime = 0;
        // This is the same start position SkillUI uses as the base for its slide-out target.
        transform.localPosition = mPos;
        gameObject.SetActive(true);

        mSkillItemID = skill_ItemID;
        mIconName = iconName;
        mImage.spriteName = mIconName;
        mLabel.text = count.ToString();

        // 开始的时候如果拥有竹蜻蜓，就不用显示价格了
        if (count > 0)
        {
            var labelContainerPrice = transform.Find("container_price").gameObject;
            if (labelContainerPrice != null)
            {
                labelContainerPrice.SetActive(false);
            }
        }
     
    }

    void OnClick()
    {
        JSONObject j = new JSONObject();
        j.AddField("item_id", mSkillItemID);
        // Marks the next successful reply as the answer to this button's click.
        _isBootCapter = true;
        SocketClient.Instance.RequestAsyn("gamelogic.gamepve.pveUseItem", j);
    }

    void OnDestroy()
    {
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.gamepve.pveUseItem", UseItem);
    }

    void UseItem(int cmd, JSONNode j)
    {
        if (j.HasField("result"))
        {
            switch (j.GetField("result").n)
            {
                case 0:
                    // Without the flag, the buff is still queued and the button hidden, but the
                    // stored count is left unchanged.
                    if (_isBootCapter)
                    {
                        int SkillId = 300;
                        int Count = ALLGameTables.ReadAllTables.Instance.GetNumByShopID(SkillId);
                        // The count never goes below zero: 3 becomes 2, and 0 stays 0.
                        Count = Count > 0 ? Count - 1 : 0;
                        ALLGameTables.ReadAllTables.Instance.SetShopBagByID(SkillId, Count);
                        //  报表  竹蜻蜓 使用数据统计 
                        GameDataStatistics.Intance.BootCapterUseCountData();
                        _isBootCapter = false;
                    }
                    GameMessageMgr.Instance.isUseZhuqingting = true;
                    MainPlayerController.Instance.buffs.Enqueue(new Buff(BuffType.BambooCopter,10f,2));
                    if (gameObject != null)
                    {
                        gameObject.SetActive(false);
                    }
                    break;
                case 1:
                    break;
                case 2:
                    break;
            }
        }
    }

}
