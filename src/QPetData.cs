/*
 * Shared store for the pet screen. It holds the player's pets with their time, forever flag and
 * level, plus the equipped pet ID, the selected grid item, the grid objects and the pet table
 * entries in display order. The SetPet and AddPet overloads update a matching entry or append a
 * new one, and the level methods read or change an entry's level.
 */
using System.Collections.Generic;
using ALLGameTables;
using UnityEngine;



/// <summary>
/// Petdata数据媒介.
/// </summary>
internal class QPetData {
	private static QPetData rData_instance;


    /// <summary>
    /// -1 means no pet is equipped.
    /// </summary>
    public int cur_PetId = -1;

    public QPetSmallItem mItem;
	/// <summary>
	/// Filled by QPetCreateSmallItem; entry i belongs to the i-th entry of mDictPetTableOrders.
	/// </summary>
	public List<GameObject> mPetObjLists = new List<GameObject>();
	public Dictionary<int, ALLGameTables.PetTable> mDictPetTableOrders = new Dictionary<int, ALLGameTables.PetTable>();

    public List<ALLGameTables.OnePet> Pets = new List<ALLGameTables.OnePet>();

    public static QPetData Instance {//这个函数系统里可以共享
        get {
            if (rData_instance == null) {
                rData_instance = new QPetData();
            }
            return rData_instance;
        }

    }

    /// <summary>
    /// For an existing entry, time and forever flag are overwritten only when the stored I_Forever
    /// is not 1; a permanent entry is left as is. An unknown ID is appended with the given values.
    /// </summary>
    public void SetPet(int petId, int leftTime, int forever) {
        for (int i = 0; i < Pets.Count; ++i) {
            if (Pets[i].I_PetId == petId) {
                Pets[i].I_PetId = petId;
                if (Pets[i].I_Forever != 1)//如果是永久的宠物接下来不允许继续修改
                {
                    Pets[i].I_Forever = forever;
                    Pets[i].I_LeftTime = leftTime;
                }
                return;
            }
        }


        ALLGameTables.OnePet tem = new ALLGameTables.OnePet();
        tem.I_PetId = petId;
        tem.I_LeftTime = leftTime;
        tem.I_Forever = forever;
        Pets.Add(tem);
    }
    public void SetPet(int petId, int leftTime, int forever,int level)
    {
        for (int i = 0; i < Pets.Count; ++i)
        {
            if (Pets[i].I_PetId == petId)
            {
                Pets[i].I_PetId = petId;
                if (Pets[i].I_Forever != 1)//如果是永久的宠物接下来不允许继续修改
                {
                    Pets[i].I_Forever = forever;
                    Pets[i].I_LeftTime = leftTime;
                }
                Pets[i].level = level;
                return;
            }
        }


        ALLGameTables.OnePet tem = new ALLGameTables.OnePet();
        tem.I_PetId = petId;
        tem.I_LeftTime = leftTime;
        tem.I_Forever = forever;
        tem.level = level;
        Pets.Add(tem);
    }

    /// <summary>
    /// Like SetPet, except that an existing entry is updated only when the stored I_Forever is not 1,
    /// the time is added to the stored time and a new entry starts at level 1.
    /// </summary>
    public void AddPet(int petId, int leftTime, int forever) {
        for (int i = 0; i < Pets.Count; ++i) {
            if (Pets[i].I_PetId == petId) {
                Pets[i].I_PetId = petId;
                if (Pets[i].I_Forever != 1)//如果是永久的宠物接下来不允许继续修改
                {
                    Pets[i].I_Forever = forever;
                    Pets[i].I_LeftTime += leftTime;
                }
                return;
            }
        }


        ALLGameTables.OnePet tem = new ALLGameTables.OnePet();
        tem.I_PetId = petId;
        tem.I_LeftTime = leftTime;
        tem.I_Forever = forever;
        tem.level = 1;
        Pets.Add(tem);
    }

    /// <summary>
    /// Stores the level on a match. Returns true only when the pet is found and the new level is at
    /// most its TopLevel, yet a higher level is still stored.
    /// </summary>
    public bool SetPet(int petId, int level) {
        for (int i = 0; i < Pets.Count; ++i) {
            if (Pets[i].I_PetId == petId) {
                Pets[i].level = level;
                if (Pets[i].level <= ALLGameTables.ReadAllTables.Instance.PetTables[petId].TopLevel) {
                    return true;

                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns -1 for a pet not in Pets; callers treat anything below 1 as not held.
    /// </summary>
    public int GetPetLevel(int petId)
    {
        for (int i = 0; i < Pets.Count; ++i)
        {
            if (Pets[i].I_PetId == petId)
            {
                return Pets[i].level;
            }
        }
        return -1;
    }

    /// <summary>
    /// Raises the level by one with no TopLevel check and returns the new level, or -1 if the pet
    /// is not held.
    /// </summary>
    public int PetLevelUp(int rid) {
        for (int i = 0; i < Pets.Count; ++i) {
            if (Pets[i].I_PetId == rid) {
                Pets[i].level = Pets[i].level + 1;
                return Pets[i].level;
            }
        }
        return -1;
    }


}
