/*
 * Holds one email row's data and fills its widgets. SetItem stores every field and then calls
 * SetAllItem, which branches on type: 1 shows the sender, content and an optional attachment icon
 * and count, and 2 shows help-request text. Any other type only sets the send time.
 * GetSPriteNameById maps an equip id to a sprite name, looking up ids above 10000000 in
 * JsonReadClass.mHuangguanMap. DeleteEmail and LingQuAttach read index_id, equipId, equipNum,
 * help_id, help_state and type from here.
 */
using UnityEngine;
using System;
using ALLGameTables;


public class EmailItem : MonoBehaviour
{

    public GameObject m_SpriteDelete;

    public UISprite m_SpriteAcceptTiaozhan;
    //=================================//
    public UILabel m_ZhuTi;//title
    public UISprite m_SriteHead;
    public UILabel m_LabelContent;
    public UILabel m_LabelName;
    public UILabel SendTime;
    public UISprite Name;
    public UISprite IconName;
    public UILabel IconNum;

	private GameObject Atlas;
	private UnityEngine.Object prefab;

	public string nick_name;
	public int avatar_id;
	public string title;
	public string content;
	public int MingCi;
	public int type;
	public string send_time;
	public string task;

    public int user_id;



    public int index_id; //邮件id
    public int equipId;//邮件所带的装备
    public int equipNum;
    public int help_id;
    public int help_state;
    public int new_flag;

    public string spritename;
	
    public void SetItem(int new_flag, int help_id, int help_state, int equipId, int equipNum, int index_id, String nick_name, int avatar_id, string title, String content, int type, String send_time, int user_id, int MingCi)
    {
        this.new_flag = new_flag;
        this.help_id = help_id;
        this.help_state = help_state;
        this.equipId = equipId;
        this.equipNum = equipNum;

        this.index_id = index_id;
        this.nick_name = nick_name;
        this.avatar_id = avatar_id;
        this.title = title;
        this.content = content;
        this.type = type;
        this.send_time = send_time;
        this.user_id = user_id;
        this.MingCi = MingCi;
        // Runs last because SetAllItem reads the fields assigned above.
        this.SetAllItem();
    }




    private void SetAllItem()
    {
        //system
        if (type == 1)
        {
            // Replaces the raw sender "sys" with a system-message label. This also rewrites the
            // stored nick_name field.
            if (nick_name.Equals("sys"))
            {
                nick_name = "系统消息";
            }
            m_LabelName.text = nick_name;
            m_LabelContent.text = content;
            // A positive equipId marks an attachment: its icon comes from ReadAllTables, and the
            // count shows as "×" plus equipNum (equipNum 3 gives "×3"). Otherwise both the icon
            // and count objects are hidden.
            if (equipId > 0)
            {
                ReadAllTables.Instance.ChangeIconAtlasAndNameById(IconName, equipId);
                IconNum.text = "×" + equipNum;
            }
            else
            {
                IconName.gameObject.SetActive(false);//不显示名字
                IconNum.gameObject.SetActive(false);
            }

        }
        //request for help
        else if (type == 2)
        {
           m_SpriteAcceptTiaozhan.spriteName = "butt_likebangmang_01";
            // The title has three lines: the bracketed nick name, the request line, then the send
            // time.
            m_ZhuTi.text = "[" + nick_name + "]\n向你求助!\n" + send_time;
            m_LabelContent.text = "[" + nick_name + "]对你说:“你能帮我[" + task + "]吗?\"";

        }
        // Runs for every type, so rows of other types still show their send time.
        SendTime.text = "" + send_time;

    }
    public string GetSPriteNameById(int equipId)
    {
        // Sets the default first. The checks below are separate ifs, so the last match wins: 500
        // yields img_jiangpin_02, and 300 keeps the default.
        spritename= "img_daoju_01";
        if (equipId == 100)
        {
            spritename= "img_jiangpin_04";
        }
        if (equipId == 300)
        {
            spritename = "img_daoju_01";
        }
        if (equipId == 500)
        {
            spritename = "img_jiangpin_02";
        }
        if (equipId == 110)
        {
            spritename = "img_jiangpin_03";
        }
      
        // Runs after the checks above, so for ids above 10000000 the icon from the map replaces
        // the name chosen earlier.
        HuangguanIcon(equipId);
        return spritename;
    }
	public void HuangguanIcon(int equipId)
	{
		string path = "Assets/My/Images_new/atlas/Czlb_final.prefab";
		// The test is strictly greater than, so 10000000 itself keeps the earlier name.
		if(equipId>10000000){
			SetIconAtlas(path);
			spritename = JsonReadClass.Instance.mHuangguanMap[equipId].Icon;
		}
	}
	
	public void SetIconAtlas(string path){
		
	}
}
