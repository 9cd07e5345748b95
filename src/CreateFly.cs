/*
 * Builds the flying-mount showcase. On Start, each mount model from Ride.rideDatas is parented
 * under ALLFlys in a default pose, and afterwards only one model is shown at a time. CurFlySlowBig
 * activates the chosen index, gives it its display pose through Setstate and hides the rest. Other
 * scripts read Cur_FlyID and its model through Instance.
 */
using UnityEngine;

public class CreateFly : MonoBehaviour {
    public static CreateFly Instance;
    public GameObject ALLFlys;
    int FlyNum;
    public int Cur_FlyID;
    public GameObject[] NewFlys;
    void Awake()
    {
        Instance = this;
    }
    void Start () {
        // The mount count comes from the table's CarNum, and Ride.rideDatas must hold at least
        // that many entries or CreateFlys indexes past its end.
        FlyNum = ALLGameTables.ReadAllTables.Instance.CarNum;
        NewFlys = new GameObject[FlyNum];          
        this.CreateFlys ();
        Cur_FlyID = 0;
        CurFlySlowBig(Cur_FlyID);
        // Ride ids start at 20001 and map to array indexes by subtraction, e.g. 20003 gives index
        // 2; lower ids leave the index at 0.
        if (Ride.curRideID >= 20001)
        {
            Cur_FlyID = Ride.curRideID - 20001;
        }
    }	
    //只显示curId对应的飞行坐骑，并设置其大小和位置
    public void CurFlySlowBig(int curId)
    {
        // A curId outside 0..FlyNum-1 hides every model.
        for (int i = 0; i < FlyNum; i++)
        {               
            if (i == curId)
            {        
                NewFlys[i].SetActive(true); 
                Setstate(i);             
            }
            else
            {  
                NewFlys[i].SetActive(false);                  
            }
        }        
    }
    public int GetCurFlyID()
    {
        return Cur_FlyID;
    }
    public GameObject GetCurFly()
    {
        return NewFlys[Cur_FlyID];
    }
    
    void CreateFlys()
    {
        for (int i = 0; i < FlyNum; i++)       
        {                  
            GameObject fly = Ride.rideDatas[i].model;    
            NewFlys[i] = fly;
            // Unit scale is set again after ExClass.AddChild so the model ends at scale 1 whatever
            // that call does; position and rotation are set after it, relative to the new parent.
            fly.transform.localScale = new Vector3(1f, 1f, 1f);
            ExClass.AddChild(this.ALLFlys, NewFlys[i]);
            NewFlys[i].transform.localPosition = new Vector3(0f, 0f, 0f);
            NewFlys[i].transform.localRotation = Quaternion.Euler(0f, -180f, 0f);
            NewFlys[i].transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
    void  Setstate(int i)
    {
        // Indexes not matched below keep the unit scale, origin position and 180-degree yaw from
        // CreateFlys, and branches without a rotation also keep that yaw.
        if ( i == 0 || i == 2)//火鸟与蝴蝶
        {
            NewFlys[i].transform.localScale = new Vector3(300f, 300f, 300f);
            NewFlys[i].transform.localPosition = new Vector3(0f, 70f, 0f);
        }
        if (i == 1)//天使
        {
            NewFlys[i].transform.localScale = new Vector3(250f, 250f, 250f);
            NewFlys[i].transform.localPosition = new Vector3(0f, 50f, 40f);
            NewFlys[i].transform.localRotation = Quaternion.Euler(-9.46f, -146.77f, 4.27f);
        }
        if ( i == 3)//风翼
        {
            NewFlys[i].transform.localScale = new Vector3(250f, 250f, 250f);
            NewFlys[i].transform.localPosition = new Vector3(0f, 20f, 0f);
        }
        if (i == 4 || i == 5)//暗黑与恶魔翅膀
        {
            NewFlys[i].transform.localScale = new Vector3(300f, 300f, 300f);
            NewFlys[i].transform.localPosition = new Vector3(-39.47f, -11.3f, 31.65f);
            NewFlys[i].transform.localRotation = Quaternion.Euler(-7.94f, -169.11f, 8.08f);
        }
        if (i == 6)//金翼
        {
            NewFlys[i].transform.localScale = new Vector3(200f, 200f, 200f);
            NewFlys[i].transform.localPosition = new Vector3(0f, 60f, 0f);
        }
        if (i == 7)//月神
        {
            NewFlys[i].transform.localScale = new Vector3(150f, 150f, 150f);
            NewFlys[i].transform.localPosition = new Vector3(0f, 0f, 0f);
            NewFlys[i].transform.localRotation = Quaternion.Euler(0f, 172f, 0f);
        }
        if (i == 8)//熊猫
        {
            NewFlys[i].transform.localScale = new Vector3(250f, 250f, 250f);
            NewFlys[i].transform.localPosition = new Vector3(0f, 20f, 0f);
        }
    }
}
