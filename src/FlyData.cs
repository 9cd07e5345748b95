/*
 * Holds the client's vehicle state: the owned vehicles with remaining time, forever flag and
 * level, the equipped vehicle, and the selected tile. Static collections pair the spawned tile
 * objects with the ordered car table by position. The SetCar and AddCar overloads merge a vehicle
 * into the owned list by ID, updating a matching entry or appending a new one. The level helpers
 * read or change one owned entry.
 */
using UnityEngine;
using System.Collections.Generic;

class FlyData    
{
    static FlyData fData_instance;

    /// <summary>
    /// Filled by FlyCreateSmallItem in spawn order: index n is the tile for the n-th entry of
    /// mDictCarTableOrders. It is static, and nothing here clears it.
    /// </summary>
    public static List<GameObject> mFlyObjLists = new List<GameObject>();
    /// <summary>
    /// Its enumeration order decides which tile shows which vehicle.
    /// </summary>
    public static Dictionary<int, ALLGameTables.CarTable> mDictCarTableOrders = new Dictionary<int, ALLGameTables.CarTable>();

    public static FlyData Instance
    {
        get
        {
            if (fData_instance == null)
            {
                fData_instance = new FlyData();
            }
            return fData_instance;
        }
    }
    public List<ALLGameTables.OneCar> Cars = new List<ALLGameTables.OneCar>();//已拥有的座驾
    public int cur_FlyId = -1;//当前的座驾
    /// <summary>
    /// Tile last stored by FlyCtrl.SetFlySelectByIndex; the action handlers read its vehicle ID.
    /// </summary>
    public FlySmallItem mItem = null;
    /// <summary>
    /// 设置座驾列表
    /// </summary>
    /// <param name="carId"></param>
    /// <param name="leftTime"></param>
    /// <param name="forever"></param>
    /// <param name="level"></param>
    public void SetCar(int carId, int leftTime, int forever, int level)
    {
        for (int i = 0; i < Cars.Count; i++)
        {
            if (Cars[i].I_CarId == carId)
            {
                Cars[i].I_CarId = carId;
                Cars[i].I_LeftTime = leftTime;
                // The forever flag is overwritten only when the stored flag is non-zero, so once
                // stored as 0 it stays 0.
                if (Cars[i].I_Forever != 0)
                {
                    Cars[i].I_Forever = forever;
                }
                // The level only rises: a stored 5 with an incoming 3 stays 5.
                if( Cars[i].Level < level)
                {
                    Cars[i].Level = level;
                }
                return;
            }
        }
        ALLGameTables.OneCar testOneCar = new ALLGameTables.OneCar();
        testOneCar.I_CarId = carId;
        testOneCar.I_LeftTime = leftTime;
        testOneCar.I_Forever = forever;
        testOneCar.Level = level;
        Cars.Add(testOneCar);
    }

    /// <summary>
    /// 设置座驾列表
    /// </summary>
    /// <param name="carId"></param>
    /// <param name="leftTime"></param>
    /// <param name="forever"></param>
    public void SetCar(int carId, int leftTime, int forever)
    {
        for (int i = 0; i < Cars.Count; i++)
        {
            if (Cars[i].I_CarId == carId)
            {
                Cars[i].I_CarId = carId;
                Cars[i].I_LeftTime = leftTime;
                if (Cars[i].I_Forever != 0)
                {
                    Cars[i].I_Forever = forever;
                }
                return;
            }
        }
        // This overload never sets Level, so a new entry keeps whatever Level a fresh OneCar has.
        ALLGameTables.OneCar testOneCar = new ALLGameTables.OneCar();
        testOneCar.I_CarId = carId;
        testOneCar.I_LeftTime = leftTime;
        testOneCar.I_Forever = forever;
        Cars.Add(testOneCar);
    }
    /// <summary>
    /// 增加座驾
    /// </summary>
    /// <param name="carId"></param>
    /// <param name="leftTime"></param>
    /// <param name="forever"></param>
    public void AddCar(int carId, int leftTime, int forever)
    {
        for (int i = 0; i < Cars.Count; i++)
        {
            if (Cars[i].I_CarId == carId)
            {
                Cars[i].I_CarId = carId;
                // For an owned vehicle, time is added only when the stored forever flag is
                // non-zero; otherwise the entry is unchanged.
                if (Cars[i].I_Forever != 0)
                {
                    Cars[i].I_Forever = forever;
                    Cars[i].I_LeftTime += leftTime;
                }
                return;
            }
        }
        ALLGameTables.OneCar testOneCar = new ALLGameTables.OneCar();
        testOneCar.I_CarId = carId;
        testOneCar.I_LeftTime = leftTime;
        testOneCar.I_Forever = forever;
        // A newly added vehicle starts at level 1.
        testOneCar.Level = 1;
        Cars.Add(testOneCar);
    }

    /// <summary>
    /// Always writes the level to the matching entry. Returns true only when that level is at most
    /// the vehicle's TopLevel; an ID that is not owned returns false.
    /// </summary>
    public bool SetCar(int CarId,int level)
    {
        for (int i = 0; i < Cars.Count; i++)
        {
            if (Cars[i].I_CarId == CarId)
            {
                Cars[i].Level = level;
                if( Cars[i].Level <= ALLGameTables.ReadAllTables.Instance.CarTables[CarId].TopLevel)
                {
                    return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// −1 means not owned; FlyCtrl treats any level below 1 as not owned.
    /// </summary>
    public int GetCarLevel(int CarId)
    {
        for (int i = 0; i < Cars.Count; i++)
        {
            if (Cars[i].I_CarId == CarId)
            {
                return Cars[i].Level;
            }
        }
        return -1;
    }

    /// <summary>
    /// Raises an owned vehicle's level by one without checking TopLevel. Returns the new level, or
    /// −1 when the vehicle is not owned.
    /// </summary>
    public int FlyLevelUp(int rid)
    {
        for (int i = 0; i < Cars.Count; i++)
        {
            if (Cars[i].I_CarId == rid)
            {
               int Level = Cars[i].Level+1;
               Cars[i].Level = Level;
               return Cars[i].Level;
            }
        }
        return -1;
    }
}
