/*
 * Builds cached pet entries and model data from ALLGameTables' PetTables and tracks the chosen pet
 * through the static curPetID. pets and petDatas each fill on first read, in PetTables enumeration
 * order, so index i refers to the same pet in both lists. curPet and curPetData depend on that:
 * they find the index whose id equals curPetID and read that index. hasPet treats any ID of 1 or
 * more as a chosen pet.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[Serializable]
public class Pet
{

    // 宠物信息 
    #region  宠物信息
    public int id;
    public string name;
    public string[] description;
    public string m_description;
    public string m_NextDes;
    public string m_NameIcon;
    public int m_Currency;
    public int price;
    public string friendlyName;
    public bool isLock = false;
    public bool isPermanent;

    public int m_PetId;
    public int m_PetEquipId;

    public Pet(string NextDes, string name_Icon,int _currency, int _petId, int _EquipID,int _id, string _name, string _description, int _price, string _friendlyName)
    {
        m_NextDes = NextDes;
        m_NameIcon = name_Icon;
        m_Currency = _currency;
        m_PetId = _petId;
        m_PetEquipId = _EquipID;
        id = _id;
        name = _name;
        m_description = _description;
        price = _price;
        friendlyName = _friendlyName;
    }

    #endregion

    /// <summary>
    /// -1 means no pet is chosen, and hasPet reads it as false.
    /// </summary>
    public static int curPetID = -1;
    public static int curPetIndex= -1;

    public static bool hasPet
    {
        get { return curPetID >= 1; }
    }

    static List<Pet> mpets;

    public static int GetCurPetLevel()
    {
        int lv = ALLGameTables.ReadAllTables.Instance.GetPetLevel(curPetID);
        return lv;
    }

    public static int GetCurPetIndex()
    {
        // Derived only from the ID, not from the list position; for example, 30002 gives 2.
        return curPetID - 30000;
    }

    public static int getCurPetMainSkillID()
    {

        return ALLGameTables.ReadAllTables.Instance.PetTables[curPetID].Skill1;
    }

    public static List<Pet> pets
    {
        get
        {

           
            // mpets is assigned before the loop because addPets reads pets. That read then sees a
            // non-null list and appends to it instead of rebuilding.
            if (mpets == null)
            {
                mpets = new List<Pet>();

                int _index = 0;
                foreach (var eachpet in (ALLGameTables.ReadAllTables.Instance.PetTables))
                {
                    int id = eachpet.Value.ID;
                    int nameID = eachpet.Value.Name;
                    string name = ALLGameTables.ReadAllTables.Instance.TextTables[nameID].Chinese;
                    int DesTextID = eachpet.Value.DesText;

                    string description = ALLGameTables.ReadAllTables.Instance.TextTables[DesTextID].Chinese;
                    int DesID = eachpet.Value.EquipID;
                    int price = ALLGameTables.ReadAllTables.Instance.EquipTables[DesID].Price;

                    int petID = eachpet.Value.ID;
                    int Currency = ALLGameTables.ReadAllTables.Instance.EquipTables[DesID].Currency;
                    string name_Icon = eachpet.Value.NameIcon;
                    int skill1 = eachpet.Value.Skill1;

                    // string.Replace returns a new string, so des1 stays empty and every entry
                    // gets an empty NextDes.
                    string des1 = "";

                    int addValue = 0;
                    des1.Replace("Value", "" + addValue);

                    // Every entry gets the friendly name "Pet1".
                    addPets(des1, name_Icon, Currency, petID, DesID, id, name, description, price, "Pet1");

                    _index++;
                }


            }

            return mpets;
        }
    }

    public static void addPets(string NextDes, string name_Icon,int _currency,  int petId, int _equip, int _id, string _name, string _description, int _price, string _friendlyName)
    {
        pets.Add(new Pet(NextDes, name_Icon,_currency, petId, _equip, _id, _name, _description, _price, _friendlyName));
    }


    #region PetData 主遥控模型管理数据

    /// <summary>
    /// Requires m_petDatas to be created already; the petDatas getter calls this only after
    /// creating it.
    /// </summary>
    public static void addPetDatas(int i, string name)
    {
        m_petDatas.Add(new PetData(i, name));
    }

static List<PetData> m_petDatas;

/// <summary>
/// Linear search by id that returns null when no entry matches.
/// </summary>
public static PetData GetModelDataById(int id)
{
foreach (var each in petDatas)
{
    if (each.id == id)
        return each;
}
return null;
}

public static List<PetData> petDatas
{
    get
    {
        if (m_petDatas == null)
        {
            m_petDatas = new List<PetData>();


            int _index = 0;
            foreach (var eachpet in (ALLGameTables.ReadAllTables.Instance.PetTables))
            {
                addPetDatas(eachpet.Value.ID, eachpet.Value.Asset);
                _index++;
            }
           
        }
        return m_petDatas;
    }
}

public static GameObject GetPet(int index)
{
    // Negative indexes return null; other values index petDatas directly.
    if (index >= 0)
    {
        return petDatas[index].chooseModel;
    }
    return null;
}

    #endregion

public static Pet curPet
    {
        get
        {
            // The index is recomputed on every read, so a change to curPetID takes effect on the
            // next access.
            CountCurPet();
            if (curPetIndex < pets.Count && curPetIndex >= 0)
            {
                return pets[curPetIndex];
            }
            return null;
        }
    }

    public static void CountCurPet()
    {
        
        curPetIndex = -1;
        // Takes the first match, and leaves the index at -1 when no pet has that id.
        for (int i = 0; i < pets.Count; i++)
        {
            if (pets[i].id == curPetID)
            {
                curPetIndex = i;
                break;
            }
        }
    }

public static PetData curPetData
{
    get
    {
        CountCurPet();
        // The bounds check uses pets.Count but reads petDatas; both come from the same table, so
        // their lengths match.
        if (curPetIndex < pets.Count && curPetIndex >= 0)
        {
            return petDatas[curPetIndex];
        }
        return null;
    }
}

}
