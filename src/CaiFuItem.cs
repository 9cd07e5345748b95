/*
 * Fills one ranking row from values handed in by CaiFuGrid. SetItem stores the fields and updates
 * the shared rank banner when the row belongs to the logged-in player. It then picks how the rank
 * is shown from id, the row's sort key. SetAllInfo writes the common labels and sprites and runs
 * before the id-specific overrides, so those overrides win. AddDouHao formats the score with comma
 * thousands separators.
 */
using UnityEngine;

public class CaiFuItem : MonoBehaviour 
{
    public UISprite m_SpriteName;
    public UISprite SpriteHead;
    public UISprite SpriteNum;
    public UILabel numLabel;
    public UILabel nameLabel;
    public UILabel scoreLabel;
    public UILabel DouDoulevelLabel;
    public UISprite m_VipHead;
    public UISprite m_VipDiBan;
    public UISprite m_VipIcon;

    public int id;
    public int score;
    public string m_name;
    public int head;
    public int m_vip;
    public int user_id;
    public int Level;
    public bool IsOpen;
    /// <summary>
    /// Copied from the SelfMincCi argument only for the id 0 row; other rows keep -1.
    /// </summary>
    public int SelfMingCi = -1;

    /// <summary>
    /// Writes the VIP icon, number, score, name, avatar and level. SpriteNum is cleared here, so
    /// only the later branches show a rank picture.
    /// </summary>
    public void  SetAllInfo()
    {
        SetVipBiaoShi(m_vip);
        numLabel.text = string.Empty + id;
        SpriteNum.spriteName = string.Empty;
        // The plain score goes in first; AddDouHao replaces it with the grouped form.
        scoreLabel.text = string.Empty + score;
        AddDouHao();
        nameLabel.text = string.Empty + m_name;
        // A head of 0 or less is stored back as 1. For example, head 0 gives sprite Toux_da_01 and
        // head 5 gives Toux_da_05.
        if (head > 0)
        {
            SpriteHead.spriteName = "Toux_da_0" + head.ToString();
        }
        else
        {
            head = 1;
            SpriteHead.spriteName = "Toux_da_0" + head.ToString();
        }
        DouDoulevelLabel.text = "LV." + Level;
    }
    public void SetItem(int user_id ,int vip, string name, int score, int head,int id , int level, int SelfMincCi)
    {
        this.user_id = user_id;
        this.m_vip = vip;
        this.m_name = name;
        this.id = id;
        this.score = score;
        this.head = head;
        this.Level = level;

        // For the logged-in player's own row, whichever row that is, the background sprite
        // changes. Then either the rank banner is activated (rank 1 to 200, with the text
        // including the rank) or the tips object is.
        if ( user_id == MainPlayerController.Instance.m_iUserId)
        {
            m_VipDiBan.spriteName = "Gongy_img_18";

            if (SelfMincCi <= 200 && SelfMincCi > 0 )
            {
                RankingParas.Instance.DouDouShangBan.gameObject.SetActive(true);
                RankingParas.Instance.DouDouShangBan.text = "您的当前排名是"+SelfMincCi.ToString()+",请继续加油努力哦";
            }
            else
            {
                RankingParas.Instance.DouDoushangbanTips.SetActive(true);
            }
            
        }
        // id 0 is the player's own entry, and its display depends on SelfMingCi; without a bound
        // numLabel nothing is written.
        if (id == 0)
        {
            if (numLabel)
            {
                SelfMingCi = SelfMincCi;
                SetAllInfo();

                // Rank 0 or below shows the number. Rank 1 to 200 hides the row. Above 200 and
                // below 2000 shows the number plus a marker sprite. 2000 or more matches no
                // branch, so the label keeps the 0 written by SetAllInfo.
                if (SelfMingCi <= 0)
                {
                    numLabel.text = string.Empty + SelfMingCi;
                    IsOpen = true;
                    if (IsOpen == true)
                    {
                        gameObject.SetActive(true);
                    }
                }
                else if (SelfMingCi <= 200)
                {
                    numLabel.text = string.Empty;
                    IsOpen = true;
                    if (IsOpen == true)
                    {
                        gameObject.SetActive(false);
                    }
                }
                else if (SelfMingCi < 2000 )
                {
                    numLabel.text = string.Empty + SelfMingCi;
                    SpriteNum.spriteName = "img_weishangbang_01";
                    IsOpen = true;
                    if (IsOpen == true)
                    {
                        gameObject.SetActive(true);
                    }
                }
            }
        }
        else if (id == 1)
        {
            if (numLabel)
            {
                SetAllInfo();
                // Ranks 1 to 3 replace the number with a picture sprite, Paih_img_01 to
                // Paih_img_03.
                numLabel.text = string.Empty;
                SpriteNum.spriteName = "Paih_img_01";
            }
        }
        else if (id == 2)
        {
            if (numLabel)
            {
                SetAllInfo();
                numLabel.text = string.Empty;
                SpriteNum.spriteName = "Paih_img_02";
            }
        }
        else if (id == 3)
        {
            if (numLabel)
            {
                SetAllInfo();
                numLabel.text = string.Empty;
                SpriteNum.spriteName = "Paih_img_03";
            }
        }
        else
        {
            if (numLabel)
            {
                // Rank 4 and above keep the plain number set by SetAllInfo.
                SetAllInfo();
            }
        }
    }

    /// <summary>
    /// Levels 1 to 3 show the icon with their own sprite and 0 hides it; any other value leaves the
    /// icon as it was.
    /// </summary>
    void SetVipBiaoShi(int num)
    {
        if (m_VipIcon)
        {
            if (num == 0)
            {
                m_VipIcon.transform.gameObject.SetActive(false);
            }
            else if (num == 1)
            {
                m_VipIcon.transform.gameObject.SetActive(true);
                m_VipIcon.spriteName = "Gongy_img_19";
            }
            else if (num == 2)
            {
                m_VipIcon.transform.gameObject.SetActive(true);
                m_VipIcon.spriteName = "Gongy_img_20";
            }
            else if (num == 3)
            {
                m_VipIcon.transform.gameObject.SetActive(true);
                m_VipIcon.spriteName = "Gongy_img_21";
            }
        }
    }

    /// <summary>
    /// Inserts a comma every three digits by slicing the decimal string, and scores of seven or
    /// more digits get a leading space. Example: 1234567 has 7 digits; Substring(4,3) gives 567,
    /// (1,3) gives 234 and (0,1) gives 1, producing " 1,234,567".
    /// </summary>
    void AddDouHao()
    {
        if (scoreLabel)
        {
            // Scores under 1000, negatives included, are written unchanged.
            if (score < 1000)
            {
                scoreLabel.text = string.Empty + score;
                return;
            }
            else if (score < 10000)
            {
                string zichuan = score.ToString();
                string zichuan1 = string.Empty;//后三位
                string zichuan2 = string.Empty;//前1位
                // Four digits: for example, 4321 splits into 4 and 321, giving 4,321.
                zichuan1 = zichuan.Substring(1, 3);
                zichuan2 = zichuan.Substring(0, 1);
                scoreLabel.text = string.Empty + zichuan2 + "," + zichuan1;
                return;
            }
            else if (score < 100000)
            {
                string zichuan = score.ToString();
                string zichuan1 = string.Empty;
                string zichuan2 = string.Empty;
                zichuan1 = zichuan.Substring(2, 3);
                zichuan2 = zichuan.Substring(0, 2);
                scoreLabel.text = string.Empty + zichuan2 + "," + zichuan1;
                return;
            }
            else if (score < 1000000)
            {
                string zichuan = score.ToString();
                string zichuan1 = string.Empty;
                string zichuan2 = string.Empty;
                zichuan1 = zichuan.Substring(3, 3);
                zichuan2 = zichuan.Substring(0, 3);
                scoreLabel.text = string.Empty + zichuan2 + "," + zichuan1;
                return;
            }
            else if (score < 10000000)
            {
                string zichuan = score.ToString();
                string zichuan1 = string.Empty;
                string zichuan2 = string.Empty;
                string zichuan3 = string.Empty;
                zichuan1 = zichuan.Substring(4, 3);
                zichuan2 = zichuan.Substring(1, 3);
                zichuan3 = zichuan.Substring(0, 1);
                scoreLabel.text = " " + zichuan3 + "," + zichuan2 + "," + zichuan1;
                return;
            }
            else if (score < 100000000)
            {
                string zichuan = score.ToString();
                string zichuan1 = string.Empty;
                string zichuan2 = string.Empty;
                string zichuan3 = string.Empty;
                zichuan1 = zichuan.Substring(5, 3);
                zichuan2 = zichuan.Substring(2, 3);
                zichuan3 = zichuan.Substring(0, 2);
                scoreLabel.text = " " + zichuan3 + "," + zichuan2 + "," + zichuan1;
                return;
            }
            else if (score < 1000000000)
            {
                string zichuan = score.ToString();
                string zichuan1 = string.Empty;
                string zichuan2 = string.Empty;
                string zichuan3 = string.Empty;
                zichuan1 = zichuan.Substring(6, 3);
                zichuan2 = zichuan.Substring(3, 3);
                zichuan3 = zichuan.Substring(0, 3);
                scoreLabel.text = " " + zichuan3 + "," + zichuan2 + "," + zichuan1;
                return;
            }
            else if (score < 9999999999)
            {
                // Ten digits: 2147483647 splits into 2, 147, 483 and 647, giving " 2,147,483,647".
                string zichuan = score.ToString();
                string zichuan1 = string.Empty;
                string zichuan2 = string.Empty;
                string zichuan3 = string.Empty;
                string zichuan4 = string.Empty;
                zichuan1 = zichuan.Substring(7, 3);
                zichuan2 = zichuan.Substring(4, 3);
                zichuan3 = zichuan.Substring(1, 3);
                zichuan4 = zichuan.Substring(0, 1);
                scoreLabel.text = " " + zichuan4 + "," + zichuan3 + "," + zichuan2 + "," + zichuan1;
                return;
            }
        }
    }
}
