/*
 * Lays character models out evenly along a closed spline and turns the ring so that one model sits
 * at a fixed x, the center. One shared offset, splineDis, drives all of it, and each mover keeps
 * that offset wrapped into the spline length. Drags, one-shot snaps and small easing steps each
 * change the offset and then call MoveALLPlayers(float). That call places every model at splineDis
 * plus its fixed share of the length, then picks the model nearest the center and rescales the
 * models near it. Start must run first, because it sizes the spline end nodes, the model array and
 * the spacing from the role count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasePlayerCircle : MonoBehaviour
{
	/// <summary>
	/// Local y that every placed model is pinned to after its spline position is applied, so all
	/// models stand on one line whatever the spline's height.
	/// </summary>
	private const float m_pRolesStandY = -300f;

    /// <summary>
    /// Assigned in Awake, so the instance that wakes last is the one other scripts reach.
    /// </summary>
    public static BasePlayerCircle Instance;
    /// <summary>
    /// Drag anchor for ClickStartRoll. It is moved to EndMousePosition after each applied step, so
    /// the next delta covers only new movement.
    /// </summary>
    private Vector3 StartMousePosition = new Vector3(0, 0, 0);
    private Vector3 EndMousePosition = new Vector3(0, 0, 0);
    private Vector3 PressMousePosition = new Vector3(0, 0, 0);
    private Vector3 UpMousePosition = new Vector3(0, 0, 0);

    public bool m_RoleMouseUp = false;
    /// <summary>
    /// While true, UpPlayerLocationChange eases the center model toward CenterPosition in small
    /// steps. It is cleared when the gap closes or when a fast snap takes over.
    /// </summary>
    bool isMouseUp = false;
    /// <summary>
    /// One-shot request to snap the model at CenterPlayerID to the center on the next Update; the
    /// snap clears it through its ref parameter.
    /// </summary>
    bool initStart = false;
    bool canmove = true;
    bool isLeft = false;
    /// <summary>
    /// Spline length read in Start. avDis is that length split evenly between the roles: it is the
    /// gap between neighbours and also the range within which a model grows.
    /// </summary>
    float len = 0;
    float avDis = 0;
    /// <summary>
    /// Only x is ever compared, so y and z play no part in choosing or scaling the center model.
    /// </summary>
    private Vector3 CenterPosition;
    public Spline mSpline;
    public GameObject m_NodeStart;
    public GameObject m_NodeEnd;
    public GameObject ALLplayers;

    int PlayerNum;
    //当前选稳定角色
    public int CenterPlayerID = 0;
    public GameObject[] NewPlayers;

    /// <summary>
    /// Shared ring offset along the spline. Every mover brings it back into 0..Length with a single
    /// wrap after each change.
    /// </summary>
    public float splineDis = 0;

    /// <summary>
    /// Screen y band (Top to Down) in which drags are applied, scaled from a 1136-high reference;
    /// on a 1136-high device the band is 78 to 500.
    /// </summary>
    public float Top;
    public float Down;

    public PageType type;
    /// <summary>
    /// Whether the current drag position lies inside the Top..Down band.
    /// </summary>
    bool isYouXiao = false;
    private void OnEnable()
    {
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        PlayerNum = ALLGameTables.ReadAllTables.Instance.m_RoleNum;
        // End node x grows with the role count: 4 roles put it at 0.4 + 4 = 4.4, and 5 roles at
        // 0.8 + 5.2 = 6.0. The spline length, and with it each model's spacing, therefore tracks
        // how many roles exist.
        if (PlayerNum % 2 == 0)
        {
            Vector3 startPos = new Vector3(0.4f, 0.35f, -1f);
            m_NodeStart.transform.localPosition = startPos;
            float endX = startPos.x + PlayerNum * 1;
            m_NodeEnd.transform.localPosition = new Vector3(endX, 0.35f, -1f);
        }
        else
        {
            Vector3 startPos = new Vector3(0.8f, 0.35f, -1f);
            m_NodeStart.transform.localPosition = startPos;
            float endX = (float)(startPos.x + PlayerNum * 1.04);
            m_NodeEnd.transform.localPosition = new Vector3(endX, 0.35f, -1f);
        }
        NewPlayers = new GameObject[PlayerNum];
        mSpline.GetPostionByDistance(0f);
        len = mSpline.Length;
        // For example, a spline length of 5 with 5 roles gives avDis 1.
        avDis = len / PlayerNum;
        CreatePlayers();
        CenterPlayerID = 0;
        CenterPosition = new Vector3(-1.1f, 10000f, -1f);
        // Must come after CreatePlayers, which leaves every scale at 1; this call lifts each
        // present model to 230 or more.
        CenterPlayerSlowBig();
        Top = ChangeToCloth.Instance.m_Device_height * 78f / 1136f;
        Down = ChangeToCloth.Instance.m_Device_height * 500f / 1136f;
        // The stored role id is 1-based. It becomes the array index and arms initStart, so the
        // first Update snaps that model to the center.
        if (Role.curRoleID >= 1)
        {
            CenterPlayerID = Role.curRoleID - 1;
            initStart = true;
        }
    }

    /// <summary>
    /// Drag loop that runs while canmove is true. Each pass turns horizontal mouse travel since the
    /// last pass into spline distance at 300 pixels per unit, so a 150-pixel drag moves the ring by
    /// 0.5. Each pass also refreshes the role info panel.
    /// </summary>
    IEnumerator ClickStartRoll()
    {
        while (canmove)
        {
            if (EndMousePosition.y < Down && EndMousePosition.y > Top)
            {
				isYouXiao = true;
            }
			else
			{
				isYouXiao = false;
				// Outside the band the frame passes without moving the ring.
				yield return null;
			}
			if (isYouXiao)
			{
                float deltaX = 0;
                deltaX = Mathf.Abs(EndMousePosition.x - StartMousePosition.x) / 300;

                //判断鼠标抬起所在坐标位置是大于按下鼠标坐标的x轴值还是小于按下鼠标坐标的x轴值，小于则向左移动，大于则向右移动                
                if (EndMousePosition.x <= StartMousePosition.x)
                {
                    //向左移动则做splineDis - deltaX算法           
                    isLeft = true;
                    splineDis -= deltaX;
                    // Wrap example: with Length 10 and splineDis 0.2, a left step of 0.5 gives
                    // -0.3, which is stored as 9.7.
                    if (splineDis < 0)
                    {
                        //当前splineDis值 = splineDis + plat.Length长度 （splineDis当前是负值）
                        splineDis = mSpline.Length + splineDis;
                    }
                }
                else
                {
                    //向右移动则做加法运算                    
                    //当前splineDis 值 = 当前位置 + 拉动幅度
                    isLeft = false;
                    splineDis += deltaX;
                    if (splineDis > mSpline.Length)
                    {
                        splineDis = splineDis - mSpline.Length;
                    }
                }
                MoveALLPlayers(splineDis);
                // Moves the anchor so the next pass measures only new travel; without this the
                // same drag would be added again every frame.
                StartMousePosition = EndMousePosition;
                yield return null;
            }         
            JiaoSeAllUI.Instance.ShowRoleInfo();            
        }
    }

    // Update is called once per frame
    void Update()
    {
        SetUseredPlayerCenter();
    }
    /// <summary>
    ///缓慢运动到中心  
    /// </summary>
    void SetUseredPlayerCenter()
    {
        // Direction follows the sign of the x gap: a model right of center lowers splineDis, and
        // any other model raises it. MoveALLPlayers(ref, ref) then shifts by the whole gap in one
        // call and clears initStart.
        if(initStart)
        {
             bool IsMoveRight = false;
            float moveX = CenterPosition.x - NewPlayers[CenterPlayerID].transform.position.x;
            if (CenterPosition.x < NewPlayers[CenterPlayerID].transform.position.x)
            {
                IsMoveRight = false;
            }
            else
            {
                IsMoveRight = true;
            }
             MoveALLPlayers(ref IsMoveRight, ref initStart);


            // Refreshes the dress-up view when the manager's isEnterHuangZhuang flag is set, since
            // the centered model may have changed.
            if (ChangeBuyManage.Instance != null && ChangeBuyManage.Instance.isEnterHuangZhuang)
            {
                ChangeBuyManage.Instance.UpdateZhuangBan();
            }
        }
    }
    /// <summary>
    /// Stepwise counterpart of SetUseredPlayerCenter: each call moves the ring by at most 0.05
    /// toward the center until isMouseUp is cleared.
    /// </summary>
    void UpPlayerLocationChange()
    {
        if (isMouseUp)
        {
            bool IsMoveRight = false;
            if (CenterPosition.x < NewPlayers[CenterPlayerID].transform.position.x)
            {
                IsMoveRight = false;
            }
            else
            {
                IsMoveRight = true;
            }
            float smallMove = 0.05f;

            MoveALLPlayers(ref IsMoveRight, ref smallMove, ref isMouseUp);

            if (ChangeBuyManage.Instance != null && ChangeBuyManage.Instance.isEnterHuangZhuang)
            {
                ChangeBuyManage.Instance.UpdateZhuangBan();
            }
        }
    }

    /// <summary>
    /// per and num are locals reset on every call, so with a positive smallMoveDis each call does
    /// one of two things. It either closes a gap smaller than smallMoveDis and clears the flag, or
    /// moves exactly one step. With a gap of 0.12 and a step of 0.05, one call changes splineDis by
    /// 0.05 and leaves the flag set.
    /// </summary>
    void MoveALLPlayers(ref bool IsMoveRight, ref float smallMoveDis, ref bool isMouseUp)
    {
        float per = 0;
        int num = 0;
        float Dis_Center_Player = CenterPosition.x - NewPlayers[CenterPlayerID].transform.position.x;
        Dis_Center_Player = Mathf.Abs(Dis_Center_Player);

        if (!IsMoveRight)
        {
            if (Dis_Center_Player < smallMoveDis)
            {
                splineDis -= Dis_Center_Player; isMouseUp = false;
            }
            else
            if (per < Dis_Center_Player)
            {
                splineDis -= smallMoveDis;
                num++;
                per = num * smallMoveDis;
            }
            else
            {
                float last = Dis_Center_Player - per;
                splineDis -= last;
                num = 0;
                isMouseUp = false;
            }

            if (splineDis < 0)
            {
                //当前splineDis值 = splineDis + plat.Length长度 （splineDis当前是负值）
                splineDis = mSpline.Length + splineDis;
            }
        }
        else
        {
            if (Dis_Center_Player < smallMoveDis)
            {
                splineDis += Dis_Center_Player;
                isMouseUp = false;
            }
            else
            if (per < Dis_Center_Player)
            {
                splineDis += smallMoveDis;
                num++;
                per = num * smallMoveDis;
            }
            else
            {
                float last = Dis_Center_Player - per;
                splineDis += last;
                num = 0;
                isMouseUp = false;
            }

            if (splineDis > mSpline.Length)
            {
                splineDis = splineDis - mSpline.Length;
            }
        }
        MoveALLPlayers(splineDis);
    }
    /// <summary>
    /// 快速运动到中心
    /// </summary>
    /// <param name="IsMoveRight"></param>
    /// <param name="Dis_Center_Player"></param>
    void MoveALLPlayersFast(ref bool IsMoveRight, ref float Dis_Center_Player)
    {
         // Shifts splineDis by the full given distance in one call, wraps once and re-places all
         // models; unlike the stepwise mover it changes no flag.
         if (!IsMoveRight)
        {
                splineDis -= Dis_Center_Player; 
                if (splineDis < 0)
            {
                //当前splineDis值 = splineDis + plat.Length长度 （splineDis当前是负值）
                splineDis = mSpline.Length + splineDis;
            }
        }
        else
        {
                splineDis += Dis_Center_Player;
            if (splineDis > mSpline.Length)
            {
                splineDis = splineDis - mSpline.Length;
            }
        }
        MoveALLPlayers(splineDis);
    }

    /// <summary>
    /// Same one-call shift, but it measures the gap to the current CenterPlayerID itself and clears
    /// the ref flag; this is how SetUseredPlayerCenter's initStart gets used up.
    /// </summary>
    void MoveALLPlayers(ref bool IsMoveRight, ref bool isMouseUp)
    {
        float Dis_Center_Player = CenterPosition.x - NewPlayers[CenterPlayerID].transform.position.x;
        Dis_Center_Player = Mathf.Abs(Dis_Center_Player);

        if (!IsMoveRight)
        {
          
                splineDis -= Dis_Center_Player; isMouseUp = false;
            if (splineDis < 0)
            {
                //当前splineDis值 = splineDis + plat.Length长度 （splineDis当前是负值）
                splineDis = mSpline.Length + splineDis;
            }
        }
        else
        {
                splineDis += Dis_Center_Player;
                isMouseUp = false;
            if (splineDis > mSpline.Length)
            {
                splineDis = splineDis - mSpline.Length;
            }
        }
        MoveALLPlayers(splineDis);
    }

    /// <summary>
    /// Positions are computed from the splineDis field, with a fixed share of len for each index.
    /// With 4 roles, indices 0..3 sit at splineDis plus len/4, len/2, 3len/4 and 0. With 5 roles
    /// they sit at 2/5, 3/5, 4/5, 0 and 1/5 of len.
    /// </summary>
    public void MoveALLPlayers(float line)
    {

        for (int per = 0; per < PlayerNum; per++)
        {
            float pos = 0;
            if (PlayerNum % 2 == 0)
            {
                if (per <= PlayerNum / 2)
                {
                    pos = splineDis + len * (per + PlayerNum / 2 - 1) / PlayerNum;
                }
                else
                {

                    pos = splineDis + len * (per - PlayerNum / 2 - 1) / PlayerNum;

                }
            }
            else
            {
                if (per <= PlayerNum / 2)
                {
                    pos = splineDis + len * (per + PlayerNum / 2) / PlayerNum;
                }
                else
                {

                    pos = splineDis + len * (per - PlayerNum / 2 - 1) / PlayerNum;

                }
            }
            // splineDis stays in 0..Length and every share is below len, which Start read from
            // Length, so one subtraction brings pos back onto the spline.
            if (pos > mSpline.Length)
            {
                pos -= mSpline.Length;
            }

            Vector3 move = mSpline.GetPostionByDistance(pos);

            if (NewPlayers[per] != null)
            {
                NewPlayers[per].transform.position = move;
				// Keeps the spline's x and z but pins local y to the stand height.
				Vector3 localPos = NewPlayers[per].transform.localPosition;
				NewPlayers[per].transform.localPosition = new Vector3(localPos.x , m_pRolesStandY, localPos.z);
            }
        }  
        // Order matters: both calls read the positions just written.
        CalcuCenterPlayerID();
        CenterPlayerSlowBig();
    }

    /// <summary>
    /// 计算环绕到中间的人物
    /// </summary>
    void CalcuCenterPlayerID()
    {
        // Picks the nearest model by x alone. The search starts from the spline length, so if
        // every slot is empty or farther away than that, index 0 is kept.
        float Dis = mSpline.Length;
        int ids = 0;
        for (int per = 0; per < PlayerNum; per++)
        {
            if (NewPlayers[per] == null)
            {
                continue;
            }
            float x = NewPlayers[per].transform.position.x;
            float a = Mathf.Abs(x - CenterPosition.x);
            if (a < Dis)
            {
                Dis = a;
                ids = per;
            }
        }
        CenterPlayerID = ids;
    }
    /// <summary>
    /// 中心出药慢变大
    /// </summary>
    void CenterPlayerSlowBig()
    {
        // Models within avDis of the center grow linearly as they approach. With avDis 1, a model
        // 0.25 away gets 230 + 0.75 = 230.75; all others stay at 230.
        float min = 230;
        for (int per = 0; per != PlayerNum; per++)
        {
            if (NewPlayers[per] == null)
            {
                continue;
            }
            float x = NewPlayers[per].transform.position.x;
            if (Mathf.Abs(x - CenterPosition.x) < avDis)
            {
                float r = min + (avDis - Mathf.Abs(x - CenterPosition.x)) / 1;
                NewPlayers[per].transform.localScale = new Vector3(r, r, r);
            }
            else
            {
                NewPlayers[per].transform.localScale = new Vector3(min, min, min);
            }
        }
    }

    /// <summary>
    /// 获取中心出居中人物
    /// </summary>
    /// <returns></returns>
    public int GetCenterPlayerID()
    {
        return CenterPlayerID;
    }

    /// <summary>
    /// 获取中心出居中人物
    /// </summary>
    /// <returns></returns>
    public GameObject GetCenterPlayer()
    {
        return NewPlayers[CenterPlayerID];
    }

    /// <summary>
    /// The model at the center plays a random action and every other present model plays its stand
    /// action. Empty slots and models without ChoseAnimationMgr are skipped.
    /// </summary>
    public void DoAction()
    {
        int select = Instance.GetCenterPlayerID();
        for (int per = 0; per < PlayerNum; per++)
        {
            if (per == select)
            {
                if (NewPlayers[per])
                {
                    ChoseAnimationMgr ident = NewPlayers[per].GetComponent<ChoseAnimationMgr>();
                    if (ident)
                    {
                        ident.DoRandomAction();
                    }
                }
            }
            else
            {
                if (NewPlayers[per])
                {
                    ChoseAnimationMgr ident = NewPlayers[per].GetComponent<ChoseAnimationMgr>();
                    if (ident)
                    {
                        ident.DoStandAction();
                    }
                }
            }
        }
    }

    public void DoChooseAction()
    {
        // GetCenterPlayer indexes the array directly, so the center slot must hold a model here.
        ChoseAnimationMgr choseAnim = GetCenterPlayer().GetComponent<ChoseAnimationMgr>();
        if (choseAnim)
        {
            choseAnim.DoChooseAction();
        }

    }

    public void DoLevelUpAction()     //升级播放 欢呼
    {

        ChoseAnimationMgr levelUp = GetCenterPlayer().GetComponent<ChoseAnimationMgr>();
        if (levelUp)
        {
            levelUp.DoLevelUpAction();
        }

    }

    /// <summary>
    /// Takes each role's chooseModel from Role.models, which needs at least PlayerNum entries, and
    /// passes it to ExClass.AddChild with ALLplayers. It then places the model on the spline using
    /// the same shares as MoveALLPlayers. Scale is left at 1 here; the CenterPlayerSlowBig call in
    /// Start sets the real size.
    /// </summary>
    void CreatePlayers()           //初始化角色
    {
        for (int per = 0; per < PlayerNum; per++)
        {
            float pos = 0;
            if (PlayerNum % 2 == 0)
            {
                if (per <= PlayerNum / 2)
                {
                    pos = splineDis + len * (per + PlayerNum / 2 - 1) / PlayerNum;

                }
                else
                {
                    pos = splineDis + len * (per - PlayerNum / 2 - 1) / PlayerNum;
                }
            }
            else
            {
                if (per <= PlayerNum / 2)
                {
                    pos = splineDis + len * (per + PlayerNum / 2) / PlayerNum;
                }
                else
                {
                    pos = splineDis + len * (per - PlayerNum / 2 - 1) / PlayerNum;
                }
            }

            Vector3 move = mSpline.GetPostionByDistance(pos);

            GameObject Player = Role.models[per].chooseModel;
            Player.transform.localPosition = new Vector3(0, m_pRolesStandY, -200);
            NewPlayers[per] = Player;
            Player.transform.localScale = new Vector3(1, 1, 1);
                ExClass.AddChild(ALLplayers, NewPlayers[per]);
                NewPlayers[per].transform.position = move;
                NewPlayers[per].transform.localScale = new Vector3(1, 1, 1);
                NewPlayers[per].transform.localRotation = Quaternion.Euler(0, 180, 0);
        }       
    }

    /// <summary>
    /// Fills only empty slots and leaves models already present untouched. Each new model is scaled
    /// straight to 230 and snapped to the center at once, which moves the whole ring. The next
    /// slot's position is then computed from the updated splineDis, and if several slots were
    /// empty, the last one ends up centered.
    /// </summary>
    public void EveryCreate()           //初始化角色
    {
        for (int per = 0; per < PlayerNum; per++)
        {
            float pos = 0;
            if (PlayerNum % 2 == 0)
            {
                if (per <= PlayerNum / 2)
                {
                    pos = splineDis + len * (per + PlayerNum / 2 - 1) / PlayerNum;
                }
                else
                {
                    pos = splineDis + len * (per - PlayerNum / 2 - 1) / PlayerNum;
                }
            }
            else
            {
                if (per <= PlayerNum / 2)
                {
                    pos = splineDis + len * (per + PlayerNum / 2) / PlayerNum;
                }
                else
                {
                    pos = splineDis + len * (per - PlayerNum / 2 - 1) / PlayerNum;
                }
            }

            Vector3 move = mSpline.GetPostionByDistance(pos);
            if (NewPlayers[per])
            {
                continue;
            }
                GameObject Player = Role.models[per].chooseModel;
                Player.transform.localPosition = new Vector3(0, m_pRolesStandY, -200);
                NewPlayers[per] = Player;
                Player.transform.localScale = new Vector3(1, 1, 1);
                ExClass.AddChild(ALLplayers, NewPlayers[per]);
                NewPlayers[per].transform.position = move;
                NewPlayers[per].transform.localScale = new Vector3(230, 230, 230);
                NewPlayers[per].transform.localRotation = Quaternion.Euler(0, 180, 0);
                SetUsedPlayerCenterPosition(per);
      
        }
        
    }

    /// <summary>
    /// Clears isMouseUp so any pending stepwise easing stops, then shifts the ring by the model's
    /// whole x gap in one call. A model at x 0.9 with a center x of -1.1 gives a gap of 2.0 and
    /// lowers splineDis by 2.0.
    /// </summary>
    public void SetUsedPlayerCenterPosition(int userId)
    {
        bool IsMoveRight = false;
        float moveX = CenterPosition.x - NewPlayers[userId].transform.position.x;
        if (CenterPosition.x < NewPlayers[userId].transform.position.x)
        {
            IsMoveRight = false;
        }
        else
        {
            IsMoveRight = true;
        }

        float Dis_Center_Player = Mathf.Abs(moveX);
        isMouseUp = false;

        MoveALLPlayersFast(ref IsMoveRight, ref Dis_Center_Player);
        if (ChangeBuyManage.Instance != null && ChangeBuyManage.Instance.isEnterHuangZhuang)
        {
            ChangeBuyManage.Instance.UpdateZhuangBan();
        }
    }
}
