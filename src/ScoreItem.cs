/*
 * Shows one row of the score ranking: position, name, avatar, VIP mark, level and a comma-grouped
 * score. ScoreGrid calls SetItem once per row with the row's slot as id. SetItem stores the
 * values, marks the local player's own row and ranking text, and then styles the row by id through
 * SetAllInfo, SetVipBiaoShi and AddDouHao. Slot 0 carries the player's own rank and is hidden
 * unless that rank is 2000 or more, slots 1 to 3 get medal sprites instead of a number, and slots
 * 4 to 200 show their number.
 */
using UnityEngine;

public class ScoreItem : MonoBehaviour
{
    /// <summary>
    /// Overwritten in each row's Awake, so it points at the most recently created row.
    /// </summary>
    public static ScoreItem instance;

    //UI部分
    public UISprite m_SpriteName;
    public UISprite SpriteHead;
    public UISprite SpriteNum;
    public UILabel numLabel;
    public UILabel nameLabel;
    public UILabel scoreLabel;
    public UISprite SpriteTiaoZhan;
    public UILabel haoyoulevelLabel;
    public UISprite m_VipHead;
    public UISprite m_VipDiBan;
    public UISprite m_VipIcon;

    //数据部分
    public int id;
    public int score;
    public string m_name;
    public int head;
    public int VipLevel;
    public int m_vip;
    public int user_id;
    public int haoyLevel;
    public int JiLumingci;
    public int PeopleId;
    public bool IsOpen = false;
	//自己的名次
    public int SelfMingCi = -1;

    /// <summary>
    /// Must run after SetItem has stored the fields; id becomes the shown number, which callers
    /// then blank for medal slots.
    /// </summary>
    private void SetAllInfo()
    {
        SetVipBiaoShi(m_vip);
        
            numLabel.text = string.Empty + id;
            SpriteNum.spriteName = string.Empty;

        AddDouHao();

        //暂时不转码
        nameLabel.text = string.Empty + m_name;

        // Sprite names are Toux_da_0 followed by the number, so head 3 gives Toux_da_03 and head
        // 12 gives Toux_da_012; zero or negative falls back to 1 and also overwrites the stored
        // head.
        if(head>0)
        {
            SpriteHead.spriteName = "Toux_da_0"+(head);
        }
        else
        {
            head = 1;
            SpriteHead.spriteName = "Toux_da_0" + (head);
        }

        // Every row starts with the normal challenge sprite; slot 0 replaces it afterwards.
        SpriteTiaoZhan.GetComponent<UIButton>().normalSprite = "butt_tiaozhan_01";

        haoyoulevelLabel.text = "LV." + (haoyLevel);
    }

    void Awake()
    {
        instance = this;
    }
	
    public void SetItem(int user_id,int vip,string name, int score, int head,int id ,int haoyoulevel,int SelfMincCi)
    {        
        this.user_id = user_id;
        this.m_vip = vip;
        this.m_name = name;
        this.id = id;
        this.score = score;
        this.head = head;
        this.haoyLevel = haoyoulevel;
        // PeopleId mirrors user_id and is compared with the local player's id to mark the player's
        // own row.
        this.PeopleId = user_id;
        //如果是自己
        if (PeopleId == MainPlayerController.Instance.m_iUserId)
        {

            m_SpriteName.spriteName = "img_self_name";
            m_VipDiBan.spriteName = "Gongy_img_18";
            // A rank from 1 to 200 shows the ranking label with the passed rank; any other rank
            // shows the not-ranked tip instead.
            if (SelfMincCi <= 200 && SelfMincCi >0)
            {
                ScoreGrid.Instance.Ranking.gameObject.SetActive(true);

                ScoreGrid.Instance.Ranking.text = "您的当前排名是" + SelfMincCi + ",请继续加油努力哦";
            }
            else
            {
                RankingParas.Instance.weishengbangTips.SetActive(true);
            }
        }


        // For slot 0, a rank of 0 or less shows the number, 1 to 200 blanks it and styles the row
        // as the player's own, and 201 to 1999 shows the number with a not-ranked sprite; all
        // three deactivate the row, while 2000 or more leaves it active. Example: rank 150 gives a
        // blank, hidden row.
        if (id == 0)
        {
            if (numLabel)
            {
                this.SelfMingCi = SelfMincCi;
                Debug.Log("bgyuhhgg  " + SelfMincCi);
                this.SetAllInfo();
                if (SelfMingCi <= 0)
                {
                    numLabel.text = string.Empty + SelfMingCi;
                    // IsOpen is set to true just before it is checked, so the SetActive call
                    // always runs.
                    this.IsOpen = true;
                    if (this.IsOpen == true)
                    {
                        this.gameObject.SetActive(false);
                    }
                }
                else if (SelfMingCi <=200)
                {
                    numLabel.text = string.Empty ;
                    this.IsOpen = true;
                    if (this.IsOpen == true)
                    {
                        this.gameObject.SetActive(false);
                    }
                    m_SpriteName.spriteName = "img_self_name";
                    m_VipDiBan.spriteName = "Gongy_img_18";
                }
                else if (SelfMingCi < 2000)
                {
                    numLabel.text = string.Empty+SelfMingCi;
                    SpriteNum.spriteName = "img_weishangbang_01";
                    this.IsOpen = true;
                    if (this.IsOpen == true)
                    {
                        this.gameObject.SetActive(false);
                    }
                }
                // Applied to every slot 0 row, after the rank branches.
                SpriteTiaoZhan.GetComponent<UIButton>().normalSprite = "butt_ziwotiaozhan_01";
            }
        }
        else if (id == 1)
        {
            if (numLabel)
            {
                this.SetAllInfo();
                numLabel.text = string.Empty;
                // Slots 1 to 3 replace the number with the medal sprites Paih_img_01 to
                // Paih_img_03.
                SpriteNum.spriteName = "Paih_img_01";
                this.IsOpen = true;
                if(this.IsOpen == true)
                {
                    this.gameObject.SetActive(true);
                }
            }
        }
        else if(id == 2)
        {
            if (numLabel)
            {
                this.SetAllInfo();
                numLabel.text = string.Empty;
                SpriteNum.spriteName = "Paih_img_02";
                this.IsOpen = true;
                if (this.IsOpen == true)
                {
                    this.gameObject.SetActive(true);
                }
            }
        }
        else if (id == 3)
        {
            if (numLabel)
            {
                this.SetAllInfo();
                numLabel.text = string.Empty;
                SpriteNum.spriteName = "Paih_img_03";
                this.IsOpen = true;
                if (this.IsOpen == true)
                {
                    this.gameObject.SetActive(true);
                }
            }
        }
        else if (3 < id && id <=200)
        {
            if (numLabel)
            {
                // Slots 4 to 200 keep the number from SetAllInfo; ids above 200 get no setup and
                // keep the prefab defaults.
                this.SetAllInfo();
                this.IsOpen = true;
                if (this.IsOpen == true)
                {
                    this.gameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// vip标识
    /// </summary>

    private void SetVipBiaoShi(int num)
    {

        // Values 1 to 3 pick a sprite and show the icon, 0 hides it, and any other value leaves
        // the icon as it was; nothing happens without an m_VipIcon reference.
        if (m_VipIcon)
        {
            if (num == 0)
            {
                m_VipIcon.transform.gameObject.SetActive(false);


            }
            //vip1
            else if (num == 1)
            {
                m_VipIcon.transform.gameObject.SetActive(true);
                m_VipIcon.spriteName = "Gongy_img_19";

            }
            //vip 2
            else if (num == 2)
            {
                m_VipIcon.transform.gameObject.SetActive(true);
                m_VipIcon.spriteName = "Gongy_img_20";

            }
            //vip3
            else if(num == 3)
            {
                m_VipIcon.transform.gameObject.SetActive(true);
                m_VipIcon.spriteName = "Gongy_img_21";
            }
        }




    }

	/// <summary>
	/// Groups digits by cutting the decimal string at fixed offsets for each digit count. Example:
	/// 12345 takes Substring(0,2) and Substring(2,3) to give 12,345, and 1234567 gives "
	/// 1,234,567"; every score of seven digits or more gets that leading space.
	/// </summary>
	private void AddDouHao()
    {
        if (scoreLabel)
        {

            // Anything up to 999, including zero and negative scores, is shown unchanged.
            if (score <= 999) //1,234  小于千的话显示否则小于1000直接显示
            {
                scoreLabel.text = string.Empty + score;

            }
            else if (score <= 9999)//一万 12345
            {

                string scoreStr = score.ToString();
                string scoreSubStr = string.Empty;
                string UpScoreSubStr = string.Empty;
                scoreSubStr = scoreStr.Substring(1, 3);
                UpScoreSubStr = scoreStr.Substring(0, 1);
                scoreLabel.text = string.Empty + UpScoreSubStr + "," + scoreSubStr;
            }
            else if (score <= 99999)//十万
            {
                string scoreStr = score.ToString();
                string scoreSubStr = string.Empty;
                string UpScoreSubStr = string.Empty;
                scoreSubStr = scoreStr.Substring(2, 3);
                UpScoreSubStr = scoreStr.Substring(0, 2);
                scoreLabel.text = string.Empty + UpScoreSubStr + "," + scoreSubStr;
            }
            else if (score <= 999999)//百万
            {
                string scoreStr = score.ToString();
                string scoreSubStr = string.Empty;
                string UpScoreSubStr = string.Empty;
                scoreSubStr = scoreStr.Substring(3, 3);
                UpScoreSubStr = scoreStr.Substring(0, 3);
                scoreLabel.text = string.Empty + UpScoreSubStr + "," + scoreSubStr;
            }
            else if (score <= 9999999)//千万
            {
                string scoreStr = score.ToString();
                string scoreSubStr = string.Empty;
                string middleScoreSubStr = string.Empty;
                string UpScoreSubStr = string.Empty;
                scoreSubStr = scoreStr.Substring(4, 3);
                middleScoreSubStr = scoreStr.Substring(1, 3);
                UpScoreSubStr = scoreStr.Substring(0, 1);
                scoreLabel.text = " " + UpScoreSubStr + "," + middleScoreSubStr + "," + scoreSubStr;
            }
            else if (score <= 99999999)//亿
            {
                string scoreStr = score.ToString();
                string scoreSubStr = string.Empty;
                string middleScoreSubStr = string.Empty;
                string UpScoreSubStr = string.Empty;
                scoreSubStr = scoreStr.Substring(5, 3);
                middleScoreSubStr = scoreStr.Substring(2, 3);
                UpScoreSubStr = scoreStr.Substring(0, 2);
                scoreLabel.text = " " + UpScoreSubStr + "," + middleScoreSubStr + "," + scoreSubStr;
            }
            else if (score <= 999999999)//十亿
            {
                string scoreStr = score.ToString();
                string scoreSubStr = string.Empty;
                string middleScoreSubStr = string.Empty;
                string UpScoreSubStr = string.Empty;
                scoreSubStr = scoreStr.Substring(6, 3);
                middleScoreSubStr = scoreStr.Substring(3, 3);
                UpScoreSubStr = scoreStr.Substring(0, 3);
                scoreLabel.text = " " + UpScoreSubStr + "," + middleScoreSubStr + "," + scoreSubStr;
            }
            else if (score <= 9999999999L)
            {
                // score is an int, so it never passes 9999999999 and every value from 1000000000
                // up lands here in four groups; for example, 1234567890 gives " 1,234,567,890".
                string scoreStr = score.ToString();
                string scoreSubStr = string.Empty;
                string scoreMiddleStr = string.Empty;
                string UpscoreMiddleStr = string.Empty;
                string UpScoreSubStr = string.Empty;
                scoreSubStr = scoreStr.Substring(7, 3);
                scoreMiddleStr = scoreStr.Substring(4, 3);
                UpscoreMiddleStr = scoreStr.Substring(1, 3);
                UpScoreSubStr = scoreStr.Substring(0, 1);

                scoreLabel.text = " " + UpScoreSubStr + "," + UpscoreMiddleStr + "," + scoreMiddleStr + "," + scoreSubStr;
            }
        }
    }
    

}
