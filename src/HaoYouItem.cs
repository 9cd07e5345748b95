/*
 * Displays one friend ranking row. SetItem stores the values HaoYouGrid passes and, when numLabel
 * is assigned, calls SetAllInfo to fill the VIP icon, rank number, formatted score, name, avatar,
 * praise button and level; indices 0 to 2 then replace the number with a medal sprite.
 * SetHaoYouSend switches the praise button's normal sprite.
 */
using UnityEngine;
using MyNet;
//分数排行详细
public class HaoYouItem : MonoBehaviour 
{
	/// <summary>
	/// Every Awake overwrites this, so it refers to the most recently created row.
	/// </summary>
	public static   HaoYouItem instance;
	public UISprite m_SpriteName;
	public UISprite SpriteHead;
	public UISprite SpriteNum;
	public UILabel  numLabel;
	public UILabel  nameLabel;
	public UILabel	scoreLabel;
	public UILabel levelLabel;
	public UISprite SpriteTiaoZhan;

	public UISprite m_VipHead;
	public UISprite m_VipDiBan;
	public UISprite m_VipIcon;
	public int id;
	public int score;
	public string m_name;
	public int head;
	public int m_vip;
	public int user_id;
	public int h_level;
	public int Isdianzuan;
	
	void Awake()
	{
		instance = this;
	}
	public int SelfMingCi=-1;
	public void SetAllInfo()
	{
	
		SetVipBiaoShi(m_vip);
		
		// id is the zero-based list index, so index 5 shows "6".
		numLabel.text=""+(id+1);
		
		SpriteNum.spriteName="";
		
		AddDouHao();
		nameLabel.text =""+m_name;
		// A head id of zero or less is replaced by 1, and the replacement is kept in head.
		if(head>0)
		{
		SpriteHead.spriteName="Toux_da_0"+head.ToString();
		}
		else
		{
			head=1;
			SpriteHead.spriteName="Toux_da_0"+head.ToString();
		}
		// The praise button is shown only when the praise value from the server is 0.
		if(Isdianzuan==0)
		{
			SpriteTiaoZhan.gameObject.SetActive(true);
		}
		else
		{
			SpriteTiaoZhan.gameObject.SetActive(false);
		}
		levelLabel.text="LV."+h_level;
	}
	public void SetHaoYouSend(int id)
	{
		// 1 selects one button sprite, and any other value selects the other.
		if(id==1)
		{
			UIButton button=SpriteTiaoZhan.GetComponent<UIButton>();
			if(button)
			{
				button.normalSprite="butt_yidianzan_01";
			}
			
		}else
		{
			UIButton button=SpriteTiaoZhan.GetComponent<UIButton>();
			if(button)
			{
				button.normalSprite="butt_dianzan_01";
			}
		}
	}
	
	public void SetItem(int Dianzuan, int  user_id,int vip,string name,int score,int head,int Level,int id,int SelfMincCi)
	{
		Isdianzuan = Dianzuan;
		this.user_id = user_id;
		m_vip=vip;
		m_name=name;
		this.id=id;
		this.score=score;
		this.head=head;
		h_level=Level;
		SelfMingCi=SelfMincCi;

		// The three top rows keep SetAllInfo's output but clear the number text and show a medal
		// sprite instead, while later rows show id+1. Without numLabel the row is left unfilled.
		if(id==0)
		{
			if(numLabel)
			{
			SetAllInfo();
			
			numLabel.text="";
			
			SpriteNum.spriteName="Paih_img_01";
			}
		}
		else if(id==1)
		{
			if(numLabel)
			{
			SetAllInfo();	
			
			numLabel.text="";
			
			SpriteNum.spriteName="Paih_img_02";
			}
		}
		else if(id==2)
		{
			if(numLabel)
			{
			SetAllInfo();
			
			numLabel.text="";
			
			SpriteNum.spriteName="Paih_img_03";
			}
		}
		else
		{
			if(numLabel)
			{
				SetAllInfo();	
			}
			
			
		}
		
		
		
		
	}
	
private void SetVipBiaoShi(int num){
		if(m_VipIcon)
		{
		if(num==0){
				m_VipIcon.transform.gameObject.SetActive(false);
			}else if(num==1){
				m_VipIcon.transform.gameObject.SetActive(true);
				m_VipIcon.spriteName="Gongy_img_19";
			}else if(num==2){
				m_VipIcon.transform.gameObject.SetActive(true);
				m_VipIcon.spriteName="Gongy_img_20";
			}else if(num==3){
				m_VipIcon.transform.gameObject.SetActive(true);
				m_VipIcon.spriteName="Gongy_img_21";
			}
		}
		
	}
	
	
	
	/// <summary>
	/// Formats score with a comma every three digits by slicing its decimal string. Values of 999
	/// or less, negatives included, print unchanged.
	/// </summary>
	void AddDouHao()
	{
		if( scoreLabel)
		{
		if(score<= 999)
		{
			scoreLabel.text=""+score;
		}
		else if(score<=9999)
		{
			// Four digits: 4321 splits into "4" and "321" and is shown as "4,321".
			string score_s=score.ToString();
			string s2 = "";
			string s3 = "";
			s2= score_s.Substring(1,3);
			s3=score_s.Substring(0,1);
			scoreLabel.text=""+s3+","+s2;
		}
		else if(score<=99999)
		{
			string score_s=score.ToString();
			string s2 = "";
			string s3 = "";
			s2= score_s.Substring(2,3);
			s3=score_s.Substring(0,2);
			scoreLabel.text=""+s3+","+s2;
		}
		else if(score<=999999)
		{
			string score_s=score.ToString();
			string s2 = "";
			string s3 = "";
			s2= score_s.Substring(3,3);
			s3=score_s.Substring(0,3);
			scoreLabel.text=""+s3+","+s2;
		}
		else if(score<=9999999)
		{
			// Seven digits: 1234567 splits into "1", "234" and "567" and is shown as " 1,234,567";
			// from here on the text gains a leading space.
			string score_s=score.ToString();
			string s2 = "";
			string s3 = "";
			string s4 = "";
			s2= score_s.Substring(4,3);
			s3=score_s.Substring(1,3);
			s4=score_s.Substring(0,1);
			scoreLabel.text=" "+s4+","+s3+","+s2;
		}
		else if(score<=99999999)
		{
			string score_s=score.ToString();
			string s2 = "";
			string s3 = "";
			string s4 = "";
			s2= score_s.Substring(5,3);
			s3=score_s.Substring(2,3);
			s4=score_s.Substring(0,2);
			scoreLabel.text=" "+s4+","+s3+","+s2;
		}
		else if(score<=999999999)
		{
			string score_s=score.ToString();
			string s2 = "";
			string s3 = "";
			string s4 = "";
			s2= score_s.Substring(6,3);
			s3=score_s.Substring(3,3);
			s4=score_s.Substring(0,3);
			scoreLabel.text=" "+s4+","+s3+","+s2;
		}
		else if(score<9999999999)
			
		{
			// An int never exceeds 2147483647, so this branch covers every remaining ten-digit
			// score: 2000000000 is shown as " 2,000,000,000".
			string score_s=score.ToString();
			string s2 = "";
			string s3 = "";
			string s4 = "";
			string s5 = "";
			s2= score_s.Substring(7,3);
			s3=score_s.Substring(4,3);
			s4=score_s.Substring(1,3);
			s5=score_s.Substring(0,1);
			scoreLabel.text=" "+s5+","+s4+","+s3+","+s2;
		}
		}
	}

}
