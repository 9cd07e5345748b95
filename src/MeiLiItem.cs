/*
 * Displays one charm ranking row. SetItem stores the values MeiLiGrid passes and, if the row is
 * the current player, shows either a rank message or a tips object. It then calls SetAllInfo and
 * chooses the number display from id: row 0 is the player's own entry, rows 1 to 3 get medal
 * sprites and later rows show id. ADD formats the score with thousands commas.
 */
using UnityEngine;
using MyNet;
//魅力排行详细
public class MeiLiItem : MonoBehaviour 
{
	public static  MeiLiItem Instance;
	public UISprite m_SpriteName;
	public UISprite SpriteHead;
	public UISprite SpriteNum;
	public UILabel  numLabel;
	public UILabel  nameLabel;
	public UILabel	scoreLabel;
	public UISprite SpriteTiaoZhan;
	
	public UISprite m_VipHead;
	public UISprite m_VipDiBan;
	public UISprite m_VipIcon;
	public UILabel levelmei;
	
	public int id;
	public int score;
	public string m_name;
	public int head;
	public int m_vip;
	public int user_id;
	public int m_iSendID;
	public int levelmeili;
	
	public int SelfMingCi=-1;
	public bool IsOpen;
	void Start () {
		
	}
	
	
	public void SetAllInfo()
	{
		SetVipBiaoShi(m_vip);
		
		// Unlike the friend row, id here is already the server rank, so it is shown unchanged.
		numLabel.text=""+id;
		SpriteNum.spriteName="";
		
		ADD();
		nameLabel.text =""+m_name;
		if(head>0)
		{
		SpriteHead.spriteName="Toux_da_0"+head.ToString();
		}
		else
		{
			head=1;
			SpriteHead.spriteName="Toux_da_0"+head.ToString();
		}
		// The send button is shown only for other players whose send flag is 0; for the player's
		// own row with flag 0, its active state is left as it was.
		if(m_iSendID==0)
		{
			if(user_id!=MainPlayerController.Instance.m_iUserId)
			SpriteTiaoZhan.gameObject.SetActive(true);
		}
		else
		{
			SpriteTiaoZhan.gameObject.SetActive(false);
		}
		
		levelmei.text="LV."+levelmeili;
	}
	
	
	public void SetMeiLiSend(int id)
	{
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
	
	
	public void SetItem(int m_iSendID, int  user_id,int vip,string name,int score,int head,int id,int Meilevel,int SelfMincCi)
	{
		
		this.m_iSendID=m_iSendID;
		this.user_id = user_id;
		m_vip=vip;
		m_name=name;
		this.id=id;
		this.score=score;
		this.head=head;
		levelmeili=Meilevel;
		
		// For the player's own row, a position from 1 to 200 is written into the rank text, and
		// any other value shows the tips object instead.
		if(user_id==MainPlayerController.Instance.m_iUserId)
		{
			SpriteTiaoZhan.gameObject.SetActive(false);
			m_VipDiBan.spriteName="Gongy_img_18";
			if(SelfMincCi<=200 && SelfMincCi>0)
			{
				RankingParas.Instance.meiliweishangban.gameObject.SetActive(true);
				RankingParas.Instance.meiliweishangban.text="您的当前排名是"+SelfMincCi.ToString()+",请继续加油努力哦";
			}else
			{
				RankingParas.Instance.meiliweishengbangTips.SetActive(true);
			}
		}
		
		if(id==0)
		{
			if(numLabel)
			{	
				// SelfMingCi is stored only on row 0.
				SelfMingCi = SelfMincCi;
				
				SetAllInfo();
				
				// A rank of 0 or less, up to 200, or under 2000 hides this row; from 2000 upward
				// the row keeps its current active state.
				if(SelfMingCi<=0){
					numLabel.text=""+SelfMingCi;
					IsOpen=true;
					if(IsOpen==true)
					{
						gameObject.SetActive(false);
					}
				}else if(SelfMingCi<=200)
				{
					numLabel.text="";
					SpriteNum.spriteName="img_weishangbang_01";
					IsOpen=true;
					if(IsOpen==true)
					{
						gameObject.SetActive(false);
					}
				}
				else if(SelfMingCi<2000)
				{
					numLabel.text="";
					SpriteNum.spriteName="img_weishangbang_01";
					IsOpen=true;
					if(IsOpen==true)
					{
						gameObject.SetActive(false);
					}
				}
				// Whether hidden or not, row 0 gets the self background and name sprites and no
				// send button.
				m_VipDiBan.spriteName="img_xinxidiban_01";
				m_SpriteName.spriteName = "img_self_name";
				SpriteTiaoZhan.transform.gameObject.SetActive(false);
			}
		}
		else if(id==1)
		{
			if(numLabel)
			{
				// Rows 1 to 3 replace the number with a medal sprite and are activated.
				SetAllInfo();
				
				numLabel.text="";
				
				SpriteNum.spriteName="Paih_img_01";
				IsOpen=true;
				if(IsOpen==true)
				{
					gameObject.SetActive(true);
				}
			}
		}
		else if(id==2)
		{
			if(numLabel)
			{
				SetAllInfo();
				
				numLabel.text="";
				
				SpriteNum.spriteName="Paih_img_02";
				
				IsOpen=true;
				if(IsOpen==true)
				{
					gameObject.SetActive(true);
				}
			}
		}
		else if(id==3)
		{
			if(numLabel)
			{
				SetAllInfo();
				
				numLabel.text="";
				
				SpriteNum.spriteName="Paih_img_03";
				
				IsOpen=true;
				if(IsOpen==true)
				{
					gameObject.SetActive(true);
				}
			}
			
		}else
		{
			if(numLabel)
			{
				// Later rows show id as the number and are activated.
				SetAllInfo();
				IsOpen=true;
				if(IsOpen==true)
				{
					gameObject.SetActive(true);
				}
			}
		}
		
	}
	
	private void SetVipBiaoShi(int num){
		if(m_VipIcon)
		{
			// VIP levels 1 to 3 each pick an icon, 0 hides it, and any other value leaves it
			// untouched.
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
	/// 分数加的方法
	/// </summary>
	public void ADD()
	{
		
		// Digits are grouped by slicing the decimal string: 56789 gives "56" and "789" and is
		// shown as "56,789". From seven digits on, the text gains a leading space.
		if(score<=999)
		{
			scoreLabel.text=""+score;
		}
		else if(score<=9999)
		{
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
	}
	
}
