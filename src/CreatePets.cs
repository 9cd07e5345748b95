/*
 * Lays the pet models out evenly along a looping spline and lets a horizontal drag scroll them
 * round, with models near a fixed x enlarged. Start places the spline nodes, creates the models
 * and records the center mark. OnGUI tracks the mouse and runs ClickStartRoll while dragging,
 * which shifts the shared splineDis offset and re-picks CenterPlayerID. After release, Update
 * slides the chosen pet onto the center x over several frames. A pet preselected through
 * Pet.curPetID is centered in one jump on the first Update. Every move goes through
 * MoveALLPlayers, which positions all models from splineDis alone.
 */
using UnityEngine;
using System.Collections;

public class CreatePets : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake so other scripts, such as ExitJiaoShe, can reach the live instance. If
    /// several exist, the last one to wake is kept.
    /// </summary>
    public static CreatePets Instance;
    private Vector3 StartMousePosition = new Vector3(0f, 0f, 0f);
    private Vector3 EndMousePosition = new Vector3(0f, 0f, 0f);
    private Vector3 PressMousePosition = new Vector3(0f, 0f, 0f);
    private Vector3 UpMousePosition = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// False from mouse-down until mouse-up, then true. It only reports the button state and drives
    /// nothing inside this class.
    /// </summary>
    public bool m_PetMouseUp = false;
    /// <summary>
    /// Set on release. While it is true, each Update runs one snapping step; UpPlayerLocationChange
    /// clears it when the gap is closed.
    /// </summary>
    private bool isMouseUp = false;
    /// <summary>
    /// One-shot request from Start to center the pet chosen by curPetID. It is cleared after one
    /// pass of SetUseredPlayerCenter.
    /// </summary>
    private bool initStart = false;
    /// <summary>
    /// Keeps ClickStartRoll's loop alive between mouse-down and mouse-up.
    /// </summary>
    private bool canmove;
    private bool isLeft;
    /// <summary>
    /// len is the spline length captured in Start and used for slot offsets. Wrapping reads the
    /// live mSpline.Length instead.
    /// </summary>
    float len;
    /// <summary>
    /// Spline distance between neighbouring slots, equal to len / PlayerNum. CenterPlayerSlowBig
    /// also uses it as the x range inside which a model grows.
    /// </summary>
    float avDis;
    /// <summary>
    /// World position of pet 0 just after creation. Only its x is read, as the mark that the
    /// centered pet is moved onto.
    /// </summary>
    Vector3 CenterPosition;
    public Spline mSpline;
    public GameObject m_NodeStart;
    public GameObject m_NodeEnd;
    public GameObject ALLplayers;
    private int PlayerNum = 0;
    public int CenterPlayerID;//左右居中的对象ID
    public GameObject[] NewPlayers;
    /// <summary>
    /// Offset along the spline added to every slot. It is wrapped back into the range 0 to Length
    /// after each change.
    /// </summary>
    public float splineDis = 0f;
    /// <summary>
    /// Top and Down bound the vertical band, in GUI pixels, where a drag scrolls the ring.
    /// </summary>
    public float Top = 0f;
    public float Down = 0f;
    private bool isYouXiao=false;

    void Awake()
    {
        Instance = this;

    }

    
    void Start()
    {
        PlayerNum = ALLGameTables.ReadAllTables.Instance.PetNum;
 
        // The start node is fixed, and the end node's x grows with the pet count. For example, 4
        // pets give an end x of 0.35 + 4 × 0.43 = 2.07, while 3 pets give 0.45 + 3 × 0.4 = 1.65.
        if (PlayerNum % 2 == 0)
        {
            Vector3 PlayerNodeStart = new Vector3(0.35f, 0.25f, -1);

            m_NodeStart.transform.localPosition = PlayerNodeStart;
            float PlayerNodeEnd_x = (float)(PlayerNodeStart.x + PlayerNum * 0.43);
            m_NodeEnd.transform.localPosition = new Vector3(PlayerNodeEnd_x, 0.25f, -1);

        }
        else
        {
            Vector3 PlayerNodeStart = new Vector3(0.45f, 0.25f, -1);
            m_NodeStart.transform.localPosition = PlayerNodeStart;
            float PlayerNodeEnd_x = (float)(PlayerNodeStart.x + PlayerNum * 0.4);
            m_NodeEnd.transform.localPosition = new Vector3(PlayerNodeEnd_x, 0.25f, -1);
        }
        // The array must exist before CreatePlayers fills it. len and avDis are read from the
        // spline only after the nodes are placed.
        NewPlayers = new GameObject[PlayerNum];
        Vector3 posit = mSpline.GetPostionByDistance(0f);
        len = mSpline.Length;
        // For example, a length of 2 with 4 pets gives avDis = 0.5.
        avDis = len / PlayerNum;
        CreatePlayers();
        CenterPlayerID = 0;
        // With no pets, avDis becomes infinity and this index throws IndexOutOfRangeException.
        CenterPosition = NewPlayers[CenterPlayerID].transform.position;
        CenterPlayerSlowBig();

        // GUI y is measured from the top of the screen. At a height of 1136 the drag band is 208
        // to 754, and other heights scale it proportionally.
        Top = (ChangeToCloth.Instance.m_Device_height * 208f) / 1136f;
        Down = (ChangeToCloth.Instance.m_Device_height * 754f) / 1136f;
        // Pet ids start at 30001, so id 30003 selects index 2. The centering itself waits for
        // Update, after the layout and first scaling are done.
        if (Pet.curPetID >= 30001)
        {
            CenterPlayerID = Pet.curPetID - 30001;
            initStart = true;
        }
    }

    void OnGUI()
    {
        // Mouse-down cancels any snap in progress and records where the drag starts.
        if (Event.current.type == EventType.mouseDown)
        {
            m_PetMouseUp = false;
            isMouseUp = false;
            canmove = true;
            StartMousePosition = Event.current.mousePosition;
            PressMousePosition = Event.current.mousePosition;
            
        }
        if (Event.current.type == EventType.mouseDrag)
        {
          
                EndMousePosition = Event.current.mousePosition;

                // Every drag event starts a new ClickStartRoll by name, so several copies can run
                // at once. They all read the same positions and flags.
                StartCoroutine("ClickStartRoll");
            
        }

        if (Event.current.type == EventType.mouseUp)
        {
            m_PetMouseUp = true;
            UpMousePosition = Event.current.mousePosition;
            isMouseUp = true;
            canmove = false;
            // Stopping by name ends every ClickStartRoll started with that string. Clearing
            // isMouseUp's opposite state hands control to the snap in Update.
            StopCoroutine("ClickStartRoll");
        }
    }
    IEnumerator ClickStartRoll()
    {
        // Each pass waits at least one frame, and the loop ends once mouse-up clears canmove.
        while (canmove)
        {
            // Outside the band nothing moves; the coroutine just waits a frame and checks again.
            if (EndMousePosition.y < Down && EndMousePosition.y > Top)
                isYouXiao = true;
            else
            {
                isYouXiao = false;
                yield return null;
            }

            if (isYouXiao)
            {
                float deltaX = 0f;

                // 200 pixels of horizontal motion equal 1 unit of spline distance, so a 100 pixel
                // move shifts the ring by 0.5.
                deltaX = Mathf.Abs(EndMousePosition.x - StartMousePosition.x) / 200;

                // A move to the left, or no horizontal move at all, lowers the offset.
                if (EndMousePosition.x <= StartMousePosition.x)
                {
                    isLeft = true;
                }
                else
                {
                    isLeft = false;
                }
                if (isLeft)
                {
                    splineDis -= deltaX;
                    if (splineDis < 0)
                    {
                        // Wraps round. For example, -0.1 on a spline of length 2 becomes 1.9.
                        splineDis = mSpline.Length + splineDis;//重置在弧线终止点左侧
                    }
                }
                else
                {
                    splineDis += deltaX;
                    if (splineDis > mSpline.Length)
                    {
                        splineDis = splineDis - mSpline.Length;//重置在弧线起始点右侧
                    }
                }


                MoveALLPlayers(splineDis);

                // The center is re-picked from the positions just set, so the pet nearest the mark
                // after this step wins.
                CalcuCenterPlayerID();
                CenterPlayerSlowBig();
                // Advancing the start point means each pass applies only the motion since the last
                // pass, not the whole drag again.
                StartMousePosition = EndMousePosition;
                yield return null;
            }
            // Runs on every loop pass, including passes where the pointer is outside the band.
            JiaoSeAllUI.Instance.ShowPetInfo();
        }
    }

    void Update()
    {
        // Snapping runs before the one-shot centering, and both may act in the same frame.
        UpPlayerLocationChange();

        SetUseredPlayerCenter();
    }
    void SetUseredPlayerCenter()
    {
        if (initStart)
        {
            bool isPositiveDirection = false;
            // The gap is positive when the chosen pet lies left of the center mark, and such a gap
            // raises splineDis. The x gap is applied directly as spline distance.
            float x_TranslatePos = CenterPosition.x - NewPlayers[CenterPlayerID].transform.position.x;//选中的对象与中央对象的位置差距，位置差距值可为正负值，负值表示选中对象在中央对象的右侧

            if (CenterPosition.x < NewPlayers[CenterPlayerID].transform.position.x)
            {
                isPositiveDirection = false;
            }
            else
            {
                isPositiveDirection = true;
            }
            x_TranslatePos = Mathf.Abs(x_TranslatePos);

            if (!isPositiveDirection)
            {
                splineDis -= x_TranslatePos;
                initStart = false;
                if (splineDis < 0)
                {
                    //循环显示
                    splineDis = mSpline.Length + splineDis;//重置在弧线终止点左侧
                }
            }
            else
            {
                splineDis += x_TranslatePos;
                initStart = false;
                if (splineDis > mSpline.Length)
                {
                    //循环显示
                    splineDis = splineDis - mSpline.Length;//重置在弧线起始点右侧
                }
            }

            MoveALLPlayers(splineDis);

            CenterPlayerSlowBig();

            // Refreshes the outfit only when a ChangeBuyManage exists and is in its
            // isEnterHuangZhuang mode.
            if (ChangeBuyManage.Instance != null)
            {
                if (ChangeBuyManage.Instance.isEnterHuangZhuang)
                {
                    ChangeBuyManage.Instance.UpdateZhuangBan();
                }
            }

            JiaoSeAllUI.Instance.ShowPetInfo();
        }
    }
    /// <summary>
    /// Slides the centered pet toward the center mark after release. el_s and i are locals reset on
    /// every call, so each frame moves splineDis by exactly s. The gap is measured again each frame
    /// from the moved models. Once it falls below s, the remainder is applied and isMouseUp is
    /// cleared. For example, a gap of 0.012 closes by 0.005 per frame until it drops under 0.005,
    /// then snaps.
    /// </summary>
    void UpPlayerLocationChange()
    {
        if (isMouseUp)
        {
            bool isPositiveDirection = false;//是否为正方向滚动

            float x_TranslatePos = CenterPosition.x - NewPlayers[CenterPlayerID].transform.position.x;//选中的对象与中央对象的位置差距，位置差距值可为正负值，负值表示选中对象在中央对象的右侧

            if (CenterPosition.x < NewPlayers[CenterPlayerID].transform.position.x)
            {
                isPositiveDirection = false;
            }
            else
            {
                isPositiveDirection = true;
            }
            x_TranslatePos = Mathf.Abs(x_TranslatePos);//位置差距值取绝对值，表示差距大小

            float s = 0.005f;//每次滚动移动的距离
            float el_s = 0f;//记录滚动的距离
            int i = 0;//移动步数
            if(!isPositiveDirection)
            {
                if(x_TranslatePos < s)
                {
                    splineDis -= x_TranslatePos;
                    isMouseUp = false;
                }
                else
                {
                    if (el_s < x_TranslatePos)//小于对象间的x轴距离
                    {
                        splineDis -= s;
                        i++;
                        el_s = i*s;
                    }
                    else
                    {
                        float el_last_s = x_TranslatePos - el_s;//余量距离
                        splineDis -= el_last_s;
                        i = 0;
                        isMouseUp = false;
                    }
                }
                // Wraps round so the offset stays within the spline length.
                if (splineDis < 0)
                {
                    //循环显示
                    splineDis = mSpline.Length + splineDis;//重置在弧线终止点左侧
                }
            }else
            {
                if (x_TranslatePos < s)
                {
                    splineDis += x_TranslatePos;
                    isMouseUp = false;
                }
                else
                {
                    if (el_s < x_TranslatePos)//小于对象间的x轴距离
                    {
                        splineDis += s;
                        i++;
                        el_s = i * s;
                    }
                    else
                    {
                        float el_last_s = x_TranslatePos - el_s;//余量距离
                        splineDis += el_last_s;
                        i = 0;
                        isMouseUp = false;
                    }
                }
                
                if (splineDis > mSpline.Length)
                {
                    //循环显示
                    splineDis = splineDis - mSpline.Length;//重置在弧线起始点右侧
                }
            }

            MoveALLPlayers(splineDis);

            // Rescales during the slide so the enlargement follows the pet as it approaches the
            // mark.
            CenterPlayerSlowBig();

            if (ChangeBuyManage.Instance != null)
            {
                if (ChangeBuyManage.Instance.isEnterHuangZhuang)
                {
                    ChangeBuyManage.Instance.UpdateZhuangBan();
                }
            }


        }
    }
    /// <summary>
    /// Places each model at splineDis plus a fixed slot offset, and reads the field rather than
    /// line. For 4 pets, slots 0 to 3 sit at len/4, len/2, 3len/4 and 0. For 3 pets, slots 0, 1 and
    /// 2 sit at len/3, 2len/3 and 0.
    /// </summary>
    public void MoveALLPlayers(float line)
    {
        for (int i = 0; i < PlayerNum; i++)
        {
            float f = 0f;
            if (PlayerNum % 2 == 0)
            {
                if (i <= PlayerNum/2)
                {
                    f = splineDis + len * (i + PlayerNum / 2 - 1) / PlayerNum;
                }
                else
                {
                    f = splineDis + len * (i - PlayerNum / 2 - 1) / PlayerNum;
                }
            }else
            {
                if (i <= PlayerNum/2 )
                {
                    f = splineDis + len * (i + PlayerNum / 2) / PlayerNum;
                }
                else
                {
                    f = splineDis + len * (i - PlayerNum / 2 - 1) / PlayerNum;
                }
            }
            
            // One subtraction is enough because splineDis never exceeds Length and the slot offset
            // is below len.
            if (f > mSpline.Length)

            {
                f = f - mSpline.Length;
            }
            Vector3 pos = mSpline.GetPostionByDistance(f);
            if (NewPlayers[i] != null)
            {
                NewPlayers[i].transform.position = pos;
                Vector3 EL = NewPlayers[i].transform.localPosition;
                // Keeps the spline-derived local x and z but pins the local y at -480.
                NewPlayers[i].transform.localPosition = new Vector3(EL.x, -480, EL.z);
            }
        }
    }
    /// <summary>
    /// Picks the model whose x is nearest the center mark. Ties keep the lower index, and index 0
    /// is returned if every model is at least a spline length away.
    /// </summary>
    private void CalcuCenterPlayerID()
    {
        float clossest = mSpline.Length;
        int PlayerID = 0;
        for (int i = 0; i < PlayerNum; i++)
        {
            float x_Pos = NewPlayers[i].transform.position.x;
            float x_distance = Mathf.Abs(x_Pos - CenterPosition.x);
            if (x_distance < clossest)
            {
                clossest = x_distance;
                PlayerID = i;
            }
        }
        CenterPlayerID = PlayerID;
    }
    /// <summary>
    /// Gives the centered model a fixed scale of 2.5 and every other model 2.
    /// </summary>
    private void CenterPlayerBig()
    {
        for (int i = 0; i != PlayerNum; i++)
        {
            if (i == CenterPlayerID)
            {
                NewPlayers[i].transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            }
            else
            {
                NewPlayers[i].transform.localScale = new Vector3(2f, 2f, 2f);
            }
        }
    }
    /// <summary>
    /// Models within avDis of the mark grow by 1 for every 0.01 they are closer. For example, with
    /// avDis 0.5, an x gap of 0.1 gives a scale of 300 + 0.4 / 0.01 = 340, and farther models stay
    /// at 300.
    /// </summary>
    private void CenterPlayerSlowBig()
    {
        float defaultScale = 300f;
        for (int i = 0; i != PlayerNum; i++)
        {
            float x_Pos = NewPlayers[i].transform.position.x;
            if (Mathf.Abs(x_Pos - CenterPosition.x) < avDis)
            {
                float cur_scale = defaultScale + (avDis - Mathf.Abs(x_Pos - CenterPosition.x)) / 0.01f;

                NewPlayers[i].transform.localScale = new Vector3(cur_scale, cur_scale, cur_scale);
            }
            else
            {
                NewPlayers[i].transform.localScale = new Vector3(defaultScale, defaultScale, defaultScale);
            }
        }
    }
    public int GetCenterPlayerID()
    {
        return CenterPlayerID;
    }
    /// <summary>
    /// Throws if CenterPlayerID is outside the array, for example when curPetID points past the pet
    /// count.
    /// </summary>
    public GameObject GetCenterPlayer()
    {
        return NewPlayers[CenterPlayerID];
    }
    /// <summary>
    /// Uses the same slot formula as MoveALLPlayers without wrapping, since splineDis is still 0
    /// here. Pet.petDatas must hold at least PlayerNum entries. Each entry's chooseModel object
    /// becomes the slot's model.
    /// </summary>
    void CreatePlayers()
    {
        for (int i = 0; i < PlayerNum; i++)
        {
            float f = 0f;
            if (PlayerNum % 2 == 0)
            {
                if (i <= PlayerNum / 2)
                {
                    f = splineDis + len * (i + PlayerNum / 2 - 1) / PlayerNum;
                }
                else
                {
                    f = splineDis + len * (i - PlayerNum / 2 - 1) / PlayerNum;
                }
            }
            else
            {
                if (i <= PlayerNum / 2)
                {
                    f = splineDis + len * (i + PlayerNum / 2) / PlayerNum;
                }
                else
                {
                    f = splineDis + len * (i - PlayerNum / 2 - 1) / PlayerNum;
                }
            }
            Vector3 pos = mSpline.GetPostionByDistance(f);
            GameObject go = Pet.petDatas[i].chooseModel;
            // The local position and scale set before parenting are both replaced after parenting.
            go.transform.localPosition = new Vector3(0.0f, -100.0f, -200.0f);
            NewPlayers[i] = go;
            NewPlayers[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            ExClass.AddChild(ALLplayers, NewPlayers[i]);
            NewPlayers[i].transform.position = pos;
            // Turns each pet round to face the opposite way on Y. ExitJiaoShe later sets the same
            // 180 degrees again.
            NewPlayers[i].transform.localRotation = Quaternion.Euler(0f, -180, 0f);
            NewPlayers[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            Vector3 EL = NewPlayers[i].transform.localPosition;
            NewPlayers[i].transform.localPosition = new Vector3(EL.x, -480, EL.z);



        }
    }
}
