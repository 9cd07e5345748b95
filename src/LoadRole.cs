/*
 * Lays out PlayerNum character models evenly along a spline and lets the user spin them with
 * horizontal mouse drags. Start shapes the spline from PlayerNum, caches its length and spacing,
 * places the models and enlarges the one nearest the centre x. OnGUI records mouse positions and
 * starts the ClickStartRoll coroutine on drag. Each frame the coroutine turns drag distance into a
 * change of the shared offset splineDis, moves every model from it, picks the new centre model and
 * rescales. Awake sizes NewPlayers, so it must run before Start fills it.
 */
using UnityEngine;
using System.Collections;

public class LoadRole : MonoBehaviour
{
    public static LoadRole Instance;

    public bool m_RoleMouseUp = false;
    bool isMouseUp = false;
    bool canmove;
    bool isLeft;
    /// <summary>
    /// Spline length cached once in Start and used for the per-index offsets of every model.
    /// </summary>
    float len;
    /// <summary>
    /// Spacing between neighbours, len / PlayerNum; it is also the x radius within which
    /// CenterPlayerSlowBig enlarges a model.
    /// </summary>
    float avDis;
    /// <summary>
    /// Only its x is used, as the reference point for finding and enlarging the centre model.
    /// </summary>
    Vector3 CenterPosition;

    public Spline mSpline;
    public GameObject m_NodeStart;
    public GameObject m_NodeEnd;
    Vector3 StartMousePosition = new Vector3(0, 0, 0);
    Vector3 EndMousePosition = new Vector3(0, 0, 0);
    Vector3 PressMousePosition = new Vector3(0, 0, 0);
    Vector3 UpMousePosition = new Vector3(0, 0, 0);
    public GameObject ALLplayers;
    public int CenterPlayerID;
    public GameObject[] NewPlayers;
    /// <summary>
    /// Offset along the spline shared by all models; drags keep it between 0 and mSpline.Length by
    /// wrapping once.
    /// </summary>
    public float splineDis;
    /// <summary>
    /// Top and Down bound the screen-y band, in pixels from the top, in which a drag counts; Start
    /// scales them from a 1136-pixel-high reference.
    /// </summary>
    public float Top;
    public float Down;
    /// <summary>
    /// True while the latest drag point lies strictly between Top and Down.
    /// </summary>
    bool isYouXiao = false;
    private float _time;
    public int PlayerNum = 4;
    void Awake()
    {
        Instance = this;
        NewPlayers = new GameObject[PlayerNum];
    }
    void Start()
    {
        // The end node moves with PlayerNum: 4 models end at x = 0.45 + 4 * 0.55 = 2.65, and 5
        // models at 0.5 + 5 * 0.6 = 3.5.
        if (PlayerNum % 2 == 0)
        {
            Vector3 nodeS_V3 = new Vector3(0.45f, 0.35f, -2);
            m_NodeStart.transform.localPosition = nodeS_V3;
            float addFloat = (float)(nodeS_V3.x + PlayerNum * 0.55);
            m_NodeEnd.transform.localPosition = new Vector3(addFloat, 0.35f, -1);
        }
        else
        {
            Vector3 nodeS_V3 = new Vector3(0.5f, 0.35f, -2);
            m_NodeStart.transform.localPosition = nodeS_V3;
            float addFloat = (float)(nodeS_V3.x + PlayerNum * 0.6);
            m_NodeEnd.transform.localPosition = new Vector3(addFloat, 0.35f, -1);
        }

        mSpline.GetPostionByDistance(0);
        len = mSpline.Length;
        // With a length of 2 and 4 models, the spacing is 0.5.
        avDis = len / PlayerNum;
        CreatePlayers();
        // Index 1 is the starting centre, so PlayerNum must be at least 2 for the read below.
        CenterPlayerID = 1;
        Vector3 tempV3 = NewPlayers[1].transform.position;
        CenterPosition = new Vector3(0.22f, 10000, -1.5f);
        CenterPlayerSlowBig();
        // Screen.height is an int, so the division is done in integers: a 568-pixel screen gives
        // Top 104 and Down 377.
        Top = (Screen.height * 208) / 1136;
        Down = (Screen.height * 754) / 1136;
        mSpline.transform.localPosition =  new Vector3(-700f, -300, 1167f);
    }
    /// <summary>
    /// Places each model at splineDis plus a whole number of len / PlayerNum steps, so models end
    /// up evenly spaced around the spline.
    /// </summary>
    void CreatePlayers()
    {
        for (int i = 0; i < PlayerNum; i++)
        {
            float curLen;
            // Even count, e.g. 4: indices 0, 1 and 2 get 1/4, 2/4 and 3/4 of len, and index 3 gets
            // 0, so it sits at the offset itself.
            if (PlayerNum % 2 == 0)
            {
                if (i <= PlayerNum / 2)
                {
                    curLen = splineDis + len * (i + PlayerNum / 2 - 1) / PlayerNum;
                }
                else
                {
                    curLen = splineDis + len * (i - PlayerNum / 2 - 1) / PlayerNum;
                }
            }
            else
            {
                // Odd count, e.g. 5: indices 0 to 2 get 2/5, 3/5 and 4/5 of len, index 3 gets 0
                // and index 4 gets 1/5.
                if (i <= PlayerNum / 2)
                {
                    curLen = splineDis + len * (i + PlayerNum / 2) / PlayerNum;
                }
                else
                {
                    curLen = splineDis + len * (i - PlayerNum / 2 - 1) / PlayerNum;
                }
            }
            Vector3 v3 = mSpline.GetPostionByDistance(curLen);
            // Slot i takes the model already chosen in Role.models[i], so that list needs at least
            // PlayerNum entries.
            GameObject w = Role.models[i].chooseModel;
            NewPlayers[i] = w;
            w.transform.localScale = new Vector3(1f, 1f, 1f);
            ExClass.AddChild(ALLplayers, NewPlayers[i]);
            NewPlayers[i].transform.position = v3;
            Vector3 tempV3 = NewPlayers[i].transform.localPosition;
            // After the spline sets the world position, y and z are overwritten in parent space,
            // so only x follows the spline.
            NewPlayers[i].transform.localPosition = new Vector3(tempV3.x, -140, -100);
            NewPlayers[i].transform.localScale = new Vector3(1f, 1f, 1f);
            NewPlayers[i].transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
    }

    void OnGUI()
    {
       
        if (Event.current.type == EventType.MouseDown)
        {
            m_RoleMouseUp = false;
            isMouseUp = false;
            canmove = true;
			StartMousePosition = Event.current.mousePosition;
            PressMousePosition = Event.current.mousePosition;
        }
        if (Event.current.type == EventType.MouseDrag)
        {
            EndMousePosition = Event.current.mousePosition;
            // Started by name, so the StopCoroutine call on mouse up can refer to it by the same
            // name.
            StartCoroutine("ClickStartRoll");
        }

        if (Event.current.type == EventType.MouseUp)
        {
			UpMousePosition = Event.current.mousePosition;
            m_RoleMouseUp = true;
            isMouseUp = true;
            canmove = false;
            StopCoroutine("ClickStartRoll");
        }

    }


    /// <summary>
    /// Loops while canmove is true. Each 200 pixels of horizontal drag moves splineDis by 1, so a
    /// 40-pixel drag to the left lowers it by 0.2.
    /// </summary>
    IEnumerator ClickStartRoll()
    {
        while (canmove)
        {
            // A point outside the Top to Down band is ignored, and the loop just waits a frame.
            if (EndMousePosition.y >= Down || EndMousePosition.y <= Top)
            {
                isYouXiao = false;
                yield return null;
            }
            else
            {
                isYouXiao = true;
            }
            if (isYouXiao)
            {

                float deltaX = 0;

                deltaX = Mathf.Abs(EndMousePosition.x - StartMousePosition.x) / 200;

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
                    // Wraps to the far end: with a length of 3, an offset of -0.2 becomes 2.8.
                    if (splineDis < 0)
                    {
                        splineDis = mSpline.Length + splineDis;
                    }
                }
                else
                {
                    splineDis += deltaX;
                    if (splineDis > mSpline.Length)
                    {
                        splineDis = splineDis - mSpline.Length;
                    }
                }
                MoveALLPlayers(splineDis);
                CalcuCenterPlayerID();
                CenterPlayerSlowBig();
                // Moving the start point up to the end means the next pass applies only new
                // movement; until another drag event arrives, the delta is zero.
                StartMousePosition = EndMousePosition;
                yield return null;
            }
        }
    }

    public GameObject GetCenterPlayer()
    {
        return NewPlayers[CenterPlayerID];
    }

    void Update()
    {
    }

    /// <summary>
    /// While isMouseUp is set, moves splineDis by at most 0.005 per call toward lining up the
    /// centre model's x with CenterPosition.x. Once the remaining gap is under 0.005, it applies
    /// the exact gap, clears isMouseUp and then moves all models.
    /// </summary>
    void UpPlayerLocationChange()
    {
        if (isMouseUp)
        {
            bool isZhiJiao = false;

            // isZhiJiao is true when the centre model is at or left of CenterPosition.x, which
            // makes the step raise splineDis; otherwise the step lowers it.
            float DistanceX = CenterPosition.x - NewPlayers[CenterPlayerID].transform.position.x;
            if (CenterPosition.x < NewPlayers[CenterPlayerID].transform.position.x)
            {
                isZhiJiao = false;
            }
            else
            {
                isZhiJiao = true;
            }

            DistanceX = Mathf.Abs(DistanceX);
            float DistanceV = 0.005f;
            float AddDistance = 0;
            int times = 0;
            if (!isZhiJiao)
            {
                if (DistanceX < DistanceV)
                {
                    splineDis -= DistanceX;
                    isMouseUp = false;
                }
                else if (AddDistance < DistanceX)
                {
                    splineDis -= DistanceV;
                    times++;
                    AddDistance = times * DistanceV;
                }
                else
                {
                    splineDis -= (DistanceX - AddDistance);
                    times = 0;
                    isMouseUp = false;
                }
                if (splineDis < 0)
                {
                    splineDis = mSpline.Length + splineDis;
                }
            }
            else
            {
                if (DistanceX < DistanceV)
                {
                    splineDis += DistanceX;
                    isMouseUp = false;
                }
                else if (AddDistance < DistanceX)
                {
                    splineDis += DistanceV;
                    times++;
                    AddDistance = times * DistanceV;
                }
                else
                {
                    splineDis += (DistanceX - AddDistance);
                    times = 0;
                    isMouseUp = false;
                }
                if (splineDis > mSpline.Length)
                {
                    splineDis = splineDis - mSpline.Length;
                }
            }


            MoveALLPlayers(splineDis);
        }
    }

    /// <summary>
    /// Repositions every model from splineDis using the same per-index offsets as CreatePlayers.
    /// </summary>
    public void MoveALLPlayers(float line)
    {
        for (int i = 0; i < PlayerNum; i++)
        {
            float curLen;
            if (PlayerNum % 2 == 0)
            {
                if (i <= PlayerNum / 2)
                {
                    curLen = splineDis + len * (i + PlayerNum / 2 - 1) / PlayerNum;
                }
                else
                {
                    curLen = splineDis + len * (i - PlayerNum / 2 - 1) / PlayerNum;
                }
            }
            else
            {
                if (i <= PlayerNum / 2)
                {
                    curLen = splineDis + len * (i + PlayerNum / 2) / PlayerNum;
                }
                else
                {
                    curLen = splineDis + len * (i - PlayerNum / 2 - 1) / PlayerNum;
                }
            }

            // An offset near the end plus a per-index share can pass the end; one subtraction
            // brings it back, e.g. 2.9 + 0.75 on a length of 3 gives 0.65.
            if (curLen > mSpline.Length)
            {
                curLen -= mSpline.Length;
            }
            Vector3 v3 = mSpline.GetPostionByDistance(curLen);
            if (NewPlayers[i] != null)
            {
                NewPlayers[i].transform.position = v3;
                Vector3 temp = NewPlayers[i].transform.localPosition;
                NewPlayers[i].transform.localPosition = new Vector3(temp.x, -140f, -100f);
            }
        }
    }

    /// <summary>
    /// Gives each model a base scale of 150 plus a bonus when it lies within avDis of the centre x.
    /// With avDis 0.5 and a gap of 0.1, the scale is 150 + 0.4 / 0.02 = 170, peaking at 175 when
    /// the gap is 0.
    /// </summary>
    void CenterPlayerSlowBig()
    {
        float oldScale = 150;
        for (int i = 0; i != PlayerNum; i++)
        {
            float ScaleX = NewPlayers[i].transform.position.x;
            if (Mathf.Abs(ScaleX - CenterPosition.x) < avDis)
            {
                float add = oldScale + (avDis - Mathf.Abs(ScaleX - CenterPosition.x)) / 0.02f;
                NewPlayers[i].transform.localScale = new Vector3(add, add, add);
            }
            else
            {
                NewPlayers[i].transform.localScale = new Vector3(oldScale, oldScale, oldScale);
            }
        }
    }

    /// <summary>
    /// Picks the model whose x is nearest CenterPosition.x, using the spline length as the starting
    /// bound. On ties the strict comparison keeps the lowest index, and index 0 wins if no model is
    /// nearer than the bound.
    /// </summary>
    void CalcuCenterPlayerID()
    {
        float curDis = mSpline.Length;
        int curID = 0;
        for (int i = 0; i < PlayerNum; i++)
        {
            float positionX = NewPlayers[i].transform.position.x;
            float DistanceX = Mathf.Abs(positionX - CenterPosition.x);
            if (DistanceX < curDis)
            {
                curDis = DistanceX;
                curID = i;
            }
        }
        CenterPlayerID = curID;
    }

}
