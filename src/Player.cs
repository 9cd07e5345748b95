/*
 * Builds three static lists from the car table and caches them: Ride entries with names,
 * descriptions and prices, RideData model paths, and RideEffect effect paths, each keyed by the
 * row ID. Lookups scan a list for a matching ID and return null when nothing matches. The static
 * curRideID tracks the current ride, and curRide and curRideData find its list position again on
 * every read. RideData and RideEffect instantiate their prefab from Resources on first access and
 * reuse it after that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Ride
{
    public int equipId = -1;
    public int carId = -1;

    /// <summary>
    /// Car ID of the current ride, starting at -1, which CountCurRide compares against each ride's
    /// carId.
    /// </summary>
    static public int curRideID = -1;
    static public int curRideCodeID = -1;
    static int curRideIndex = -1;
    static public string[] EffectName = new string[] { "Effect_feixingqi_FLY10", "Effect_feixingqi_FLY01", "Effect_feixingqi_FLY08", "Effect_feixingqi_FLY09" };

    public int id;
    public string name;
    public string[] description;
    public string m_description;
    public string m_NameIcon;
    public int price;

    public int m_Currency;
    public string friendlyName;
    public int Movement;
    public int Action;
    public bool m_IsHaveRide;

    [HideInInspector]
    public int serverId;

    static List<Ride> mRides = null;
    static List<RideData> mRideDatas = null;//对应坐骑模型的资源路径
    static List<RideEffect> mRideEffectDatas = null;//坐骑对应的特效资源路径
    public static List<RideData> rideDatas
    {
        get
        {
            // Built once on the first read. The list is assigned before the loop because
            // addRideDatas appends to mRideDatas directly and would otherwise find it null.
            if (mRideDatas == null)
            {
                mRideDatas = new List<RideData>();
                foreach (KeyValuePair<int, ALLGameTables.CarTable> t in ALLGameTables.ReadAllTables.Instance.CarTables)
                {
                    addRideDatas(t.Value.ID, t.Value.Asset);
                }
            }
            return mRideDatas;
        }
    }
    public static List<RideEffect> rideEffectDatas
    {
        get
        {
            if (mRideEffectDatas == null)
            {
                mRideEffectDatas = new List<RideEffect>();
                foreach (ALLGameTables.CarTable t in ALLGameTables.ReadAllTables.Instance.CarTables.Values)
                {
                    addRideEffectDatas( t.ID, t.Effect);
                }
            }
            return mRideEffectDatas;
        }
    }

    public static GameObject GetRide(int index)
    {
        // A negative index gives null, and an index at or past the list count throws
        // ArgumentOutOfRangeException from the List indexer.
        return index >= 0 ? rideDatas[index].model : null;
    }
    public static List<Ride> rides
    {
        get
        {
            if (mRides == null)
            {
                // Assigned before filling so that addRides, which goes through this getter,
                // receives the list under construction instead of starting another build.
                mRides = new List<Ride>();
                foreach (KeyValuePair<int, ALLGameTables.CarTable> t in ALLGameTables.ReadAllTables.Instance.CarTables)
                {
                    //坐骑
                    int code = t.Value.ID;
                    //坐骑名字
                    int textIndex = t.Value.Name;
                    // Name and description are read from TextTables through the row's text
                    // indices, using the Chinese column.
                    string name = ALLGameTables.ReadAllTables.Instance.TextTables[textIndex].Chinese;
                    //坐骑描述
                    int textIndexDes = t.Value.DesText;
                    string des = ALLGameTables.ReadAllTables.Instance.TextTables[textIndexDes].Chinese;

                    int equipId = t.Value.EquipID;
                    // Price and currency come from the equipment row that EquipID points to, not
                    // from the car row.
                    int price = ALLGameTables.ReadAllTables.Instance.EquipTables[equipId].Price;
                    int Currency = ALLGameTables.ReadAllTables.Instance.EquipTables[equipId].Currency;

                    // carId and id both take the row's ID, so CountCurRide and GetDataById match
                    // on the same number.
                    int carId = t.Value.ID;
                    string NameIcon = t.Value.NameIcon;

                    // Every ride built from the table gets the literal Ride1 as friendlyName.
                    addRides(NameIcon, Currency, carId, equipId, code, name, des, price, "Ride1", t.Value.Movement, t.Value.Action);
                }
            }
            return mRides;
        }
    }

    public Ride(string NameIcon,int Currency,int _carId, int _EquipID, int _id, string _name, string _description, int _price, string _friendlyName,int Movement,int Action)
    {
        m_NameIcon = NameIcon;
        m_Currency = Currency;
        carId = _carId;
        equipId = _EquipID;
        id = _id;
        name = _name;
        m_description = _description;
        price = _price;

        friendlyName = _friendlyName;
        this.Movement = Movement;
        this.Action = Action;
    }


    public static void CountCurRide()
    {
        // The index is reset first, so a curRideID with no match leaves -1 rather than an old
        // position. The first matching ride wins.
        curRideIndex = -1;
        for (int i = 0; i < rides.Count; i++)
        {
            if (rides[i].carId == curRideID)
            {
                curRideIndex = i;
                break;
            }
        }
    }

    public static RideData curRideData
    {
        get
        {
            CountCurRide();
            // The position is found in rides but used to read rideDatas. rideDatas is filled by
            // iterating the same CarTables, so position i names the same row in both lists as long
            // as neither list gains extra entries.
            if (curRideIndex >= 0 && curRideIndex < rides.Count)
            {
                return rideDatas[curRideIndex];
            }
            else
            {
                return null;
            }
        }
    }
    public static RideData GetModelDataById(int id)
    {
        // Linear search where the first match wins. Reading rideDatas builds the list from the
        // tables on first use.
        foreach (RideData item in rideDatas)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return null;
    }
    public static Ride GetDataById(int id)
    {
        foreach (Ride item in rides)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return null;
    }
    public static RideEffect GetEffectById(int id)
    {
        foreach (RideEffect ef in rideEffectDatas)
        {
            if (ef.id == id)
            {
                return ef;
            }
        }
        return null;
    }
    public static Ride curRide
    {
        get
        {
            CountCurRide();
            if (curRideIndex >= 0 && curRideIndex < rides.Count)
            {
                return rides[curRideIndex];
            }
            else
            {
                return null;
            }
        }

    }

    public static void addRides(string NameIcon, int Currency,int carId, int _equip, int _id, string _name, string _description, int _price, string _friendlyName,int Movement,int Action)
    {
        // Goes through the rides getter, so a call made before the list exists first builds it
        // from the tables and then appends.
        rides.Add(new Ride(NameIcon, Currency, carId, _equip, _id, _name, _description, _price, _friendlyName,Movement,Action));
    }

    public static void addRideDatas(int i, string name)
    {
        // Writes mRideDatas directly, so this must run only after the rideDatas getter has created
        // the list.
        mRideDatas.Add(new RideData(i, name));
    }


    public static void addRideEffectDatas( int i, string name)
    {
        mRideEffectDatas.Add(new RideEffect( i, name));
    }
}

/// <summary>
/// 坐骑的ID和（模型文件夹）名字
/// </summary>
public class RideData
{
    public int id;
    public string modelResourcePath;
    GameObject mModel;
    public RideData(int id, string modelResPath)
    {
        this.id = id;
        this.modelResourcePath = modelResPath;
    }

    public GameObject model
    {
        get
        {
            if (mModel == null)
            {
                mModel = UnityEngine.Object.Instantiate(Resources.Load("Ride/" + modelResourcePath)) as GameObject;
                // The new instance is placed at z = -10000. It has no parent here, so this is its
                // world position.
                mModel.transform.localPosition = new Vector3(0, 0, -10000);
            }
            return mModel;
        }
    }
}

/// <summary>
/// 坐骑的ID和（特效）资源路径
/// </summary>
public class RideEffect
{
    public int id;
    public string effectResourcePath;
    GameObject mEffect;
    public RideEffect(int id, string effectResPath)
    {
        this.id = id;
        this.effectResourcePath = effectResPath;
    }

    public GameObject effect
    {
        get
        {
            if (mEffect == null)
            {
                // A null path leaves mEffect null, and the check runs again on every read.
                if (this.effectResourcePath != null)
                {
                    mEffect = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Effect/FEIXINGQI/" + effectResourcePath)) as GameObject;
                    // Overwrites the position, rotation and scale the prefab carried with zero,
                    // identity and one.
                    mEffect.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    mEffect.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                    mEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                }
            }
            return mEffect;
        }
    }
}
