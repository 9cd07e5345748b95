/*
 * Keeps the player's ride, pet and role selections for the fly centre in one lazily created shared
 * instance and exchanges them with the game server. The constructor registers reply handlers for
 * the ride and pet list messages and seeds each centre id from the first table entry.
 * RequireRideList and RequirePetList send requests whose replies arrive at ReceiveRideList and
 * ReceivePetList. Those handlers copy every array element into the data singletons and
 * ReadAllTables, then raise a completion flag. SendCurRide and SendCurPet post the chosen id back.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using MyNet;
using ALLGameTables;

public class JiaoSheNet
{
    public int CenterPetLevel;
    public bool IsBuyRoleSuccess;
    /// <summary>
    /// Set true by the matching list handler once any reply arrives, so it means a reply came, not
    /// that it held entries.
    /// </summary>
    public bool PetRequireSuccess = false;
    public bool FlyRequireSuccess = false;
    /// <summary>
    /// The -1 defaults on the centre ids are overwritten in the constructor by the first table
    /// entry's values.
    /// </summary>
    public int CenterRideEquipID = -1;		        // 翱翔中心坐骑装备ID
    public int CenterRideCarId = -1;				// 翱翔中心坐骑ID
    private int m_wantBuyRideId = -1;			    // 即将购买坐骑ID
    private int m_WantUseRideId = -1;                // 将要使用的座机

    public int CenterRoleEquipID = -1;		        // 翱翔中心角色装备ID
    public int CenterRoleId = -1;				// 翱翔中心角色ID
    private int m_wantBuyRoleId = -1;			    // 即将购买角色ID
    private int m_WantUseRoleId = -1;                // 将要使用的角色

    public int CenterPetEquipID = -1;		        // 翱翔中心宠物装备ID
    public int CenterPetId = -1;				// 翱翔中心宠物ID
    private int m_wantBuyPetId = -1;			    // 即将购买宠物ID
    public int m_wantUpgradeId = -1;                // 即将提升等级的技能ID
    private int m_WantUsePetId = -1;                // 将要使用的宠物

    /// <summary>
    /// Each of RoleTables, CarTables and PetTables needs at least one entry, because the Get*
    /// helpers return null when empty and the result is dereferenced directly.
    /// </summary>
    public JiaoSheNet()
    {
        // 注册坐骑与宠物请求回调函数
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.ride.list", ReceiveRideList);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.pet.list", ReceivePetList);

        RoleTable defRole = GetFirstRole();
        CenterRoleEquipID = defRole.EquipID;
        CenterRoleId = defRole.ID;

        // 代入默认坐骑 
        CarTable defCar = GetFirstCar();
        CenterRideEquipID = defCar.EquipID;
        CenterRideCarId = defCar.ID;

        PetTable defPet = GetFirstPet();
        CenterPetEquipID = defPet.EquipID;
        CenterPetId = defPet.ID;
    }

    private static JiaoSheNet _instance = null;
    /// <summary>
    /// Built on first access, and that first access also registers both server reply handlers.
    /// </summary>
    public static JiaoSheNet m_Instance
    {
        get
        {
            if (_instance == null)
                _instance = new JiaoSheNet();
            return _instance;
        }
    }

    // 请求坐骑列表
    public void RequireRideList()
    {
        SocketClient.Instance.RequestAsyn("gamelogic.ride.list");
    }

    // 请求宠物列表
    public void RequirePetList()
    {
        SocketClient.Instance.RequestAsyn("gamelogic.pet.list");
    }

    /// <summary>
    /// Only ZUOJI sends a request, "gamelogic.message.challenge"; the JUESHE and PET cases send
    /// nothing.
    /// </summary>
    public void SendMessageMSG(JUESHE_TYPE _type)
    {
        switch (_type)
        {
            case JUESHE_TYPE.JUESHE:
                {

                }
                break;
            case JUESHE_TYPE.ZUOJI:
                {
                    SocketClient.Instance.RequestAsyn("gamelogic.message.challenge");
                }
                break;
            case JUESHE_TYPE.PET:
                {

                }
                break;
        }
    }

    // 发送选择至服务器
    public void SendCurRide(int Id)
    {

        // The id goes out as an object with one field, {"id": Id}; the same shape is used for
        // pets.
        m_WantUseRideId = Id;
        JSONObject cur_ride = new JSONObject(JSONObject.Type.OBJECT);
        cur_ride.AddField("id", Id);
        SocketClient.Instance.RequestAsyn("gamelogic.ride.setCurrent", cur_ride);
    }

    /// <summary>
    /// 设置默认宠物
    /// </summary>
    /// <param name="Id"></param>
    public void SendCurPet(int Id)
    {
        m_WantUsePetId = Id;
        JSONObject cur_pet = new JSONObject(JSONObject.Type.OBJECT);
        cur_pet.AddField("id", Id);
        SocketClient.Instance.RequestAsyn("gamelogic.pet.setCurrent", cur_pet);
    }


    // 获取服务器默认坐骑
    public CarTable GetFirstCar()
    {
        // Returns the value of whatever entry the table's enumeration yields first, or null for an
        // empty table.
        foreach (KeyValuePair<int, CarTable> item in ReadAllTables.Instance.CarTables)
        {
            CarTable table = item.Value;
            return table;
        }
        return null;
    }

    public RoleTable GetFirstRole()
    {
        foreach (KeyValuePair<int, RoleTable> item in ReadAllTables.Instance.RoleTables)
        {
            RoleTable table = item.Value;
            return table;
        }
        return null;
    }

    public PetTable GetFirstPet()
    {
        foreach (KeyValuePair<int, PetTable> item in ReadAllTables.Instance.PetTables)
        {
            PetTable table = item.Value;
            return table;
        }
        return null;
    }

    // 服务器回调
    private void ReceiveRideList(int cmd, JSONNode j)
    {
        JSONNode data = j;
        if (data != null)
        {
            // Only an array payload is read; any other shape is skipped without touching stored
            // data.
            if (data.type == typeof(JSONArray))
            {
                JSONNode[] array = data.list.ToArray();

                CarTable defCar = GetFirstCar();

                for (int i = 0; i < array.Length; i++)
                {

                    // A missing id, expire_time or forever field becomes -2 and a missing level
                    // becomes 0. For example, {"ride_id":5} leads to SetCar(5, -2, -2, 0).
                    int rideId = -2;
                    if (array[i].HasField("ride_id"))
                    {
                        rideId = array[i].GetField("ride_id").n;
                    }

                    int expireTime = -2;
                    if (array[i].HasField("expire_time"))
                    {
                        expireTime = array[i].GetField("expire_time").n;
                    }

                    int forever = -2;
                    if (array[i].HasField("forever"))
                    {
                        forever = array[i].GetField("forever").n;
                    }

                    int level = 0;
                    if (array[i].HasField("level"))
                    {
                        level = array[i].GetField("level").n;
                    }

                    // Each ride is written to two stores; the ReadAllTables call leaves out the
                    // level.
                    FlyData.Instance.SetCar(rideId, expireTime, forever, level);

                    ReadAllTables.Instance.SetCar(rideId, expireTime, forever);
                }
            }
        }
        // Set outside the null and type checks, so it is raised even for a null or non-array
        // reply.
        FlyRequireSuccess = true;
    }

    private void ReceivePetList(int cmd, JSONNode j)
    {
        JSONNode data = j;
        if (data != null)
        {
            if (data.type == typeof(JSONArray))
            {
                JSONNode[] array = data.list.ToArray();

                for (int i = 0; i < array.Length; i++)
                {

                    int petId = -2;
                    if (array[i].HasField("pet_id"))
                    {
                        petId = array[i].GetField("pet_id").n;
                    }

                    int expireTime = -2;
                    if (array[i].HasField("expire_time"))
                    {
                        expireTime = array[i].GetField("expire_time").n;
                    }

                    int forever = -2;
                    if (array[i].HasField("forever"))
                    {
                        forever = array[i].GetField("forever").n;
                    }

                    int level = 0;
                    if (array[i].HasField("level"))
                    {
                        level = array[i].GetField("level").n;
                    }                    

                    // Unlike rides, pets pass the level to both stores.
                    QPetData.Instance.SetPet(petId, expireTime, forever, level);

                    ReadAllTables.Instance.SetPet(petId, expireTime, forever, level);
                }
            }
        }
        PetRequireSuccess = true;
    }

    /// <summary>
    /// Charges the upgrade price of the current centre pet's Skill1 for reaching the given level.
    /// The price array is indexed by level-2, so level 2 reads UpgradePrice[0] and level 3 reads
    /// UpgradePrice[1]. The level must therefore be at least 2.
    /// </summary>
    private void DeleteMoneyBuyPet(int level)
    {
        int getCurrency=0;
        int getNeedMoney = 0;
        int getId = m_Instance.CenterPetId;
        int getPetSkillId = ReadAllTables.Instance.PetTables[getId].Skill1;

        getNeedMoney = ReadAllTables.Instance.PetSkillTables[getPetSkillId].UpgradePrice[level-2];
        getCurrency = ReadAllTables.Instance.PetSkillTables[getPetSkillId].Currency;
        // The currency type comes from the same skill row as the price.
        MoneyControl.Instance.DeleteJiaoSheAllMoney(getNeedMoney, getCurrency);
    }
}
