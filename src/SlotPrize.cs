/*
 * Fills ten fixed prize slots from the slot table that matches the current role. Start binds each
 * enum value to a named child and then calls refurbishRoleSex, which writes name, count, atlas and
 * icon into each child's SlotItem. Role 1 reads the man table, role 2 the woman table, and any
 * other role leaves the slots unchanged.
 */
using UnityEngine;

public class SlotPrize : MonoBehaviour
{
    private enum SlotItemType
    {
        eLimitRide = 0,
        eLimitPet,
        eLimitToubu,
        eLimitShangyi,
        eLimitXiayi,
        eGoldCoin,
        eJewel,
        eLaBa,
        eRelivePotion,
        eSlotTick,
        /// <summary>
        /// eEnd equals 10, the slot count, and it sizes both the array and the loops.
        /// </summary>
        eEnd = eSlotTick+1
    }
    /// <summary>
    /// Entries stay null until Start runs. getPrizeObj accepts indexes 0 to 9.
    /// </summary>
    private GameObject[] _itemObj = new GameObject[(int)SlotItemType.eEnd];

    public GameObject getPrizeObj(int index)
    {
        return _itemObj[index];
    }

    public void refurbishRoleSex()
    {
        if (Role.curRoleID == 1)
        {
            for (int i = 0; i < (int)SlotItemType.eEnd; i++)
            {
                // Man table keys run from 1 to 10, so slot i uses key i + 1.
                _itemObj[i].GetComponent<SlotItem>().setName(ALLGameTables.ReadAllTables.Instance.getNameByItemId(ALLGameTables.ReadAllTables.Instance._slotManTableOrder[i + 1].ItemID, ALLGameTables.ReadAllTables.Instance._slotManTableOrder[i + 1].IDTable));
                _itemObj[i].GetComponent<SlotItem>().setNum(ALLGameTables.ReadAllTables.Instance._slotManTableOrder[i + 1].Num);
                _itemObj[i].GetComponent<SlotItem>().setAtalsName(ALLGameTables.ReadAllTables.Instance._slotManTableOrder[i + 1].Atlas);
                _itemObj[i].GetComponent<SlotItem>().setIconSprite(ALLGameTables.ReadAllTables.Instance._slotManTableOrder[i + 1].Icon);
            }
        }
        else if (Role.curRoleID == 2)
        {
            for (int i = 0; i < (int)SlotItemType.eEnd; i++)
            {
                // Woman table keys are offset by eEnd, so slot 0 uses key 11 and slot 9 uses key
                // 20.
                _itemObj[i].GetComponent<SlotItem>().setName(ALLGameTables.ReadAllTables.Instance.getNameByItemId(ALLGameTables.ReadAllTables.Instance._slotWomanTableOrder[i + (int)SlotItemType.eEnd + 1].ItemID, ALLGameTables.ReadAllTables.Instance._slotWomanTableOrder[i + (int)SlotItemType.eEnd + 1].IDTable));
                _itemObj[i].GetComponent<SlotItem>().setNum(ALLGameTables.ReadAllTables.Instance._slotWomanTableOrder[i + (int)SlotItemType.eEnd + 1].Num);
                _itemObj[i].GetComponent<SlotItem>().setAtalsName(ALLGameTables.ReadAllTables.Instance._slotWomanTableOrder[i + (int)SlotItemType.eEnd + 1].Atlas);
                _itemObj[i].GetComponent<SlotItem>().setIconSprite(ALLGameTables.ReadAllTables.Instance._slotWomanTableOrder[i + (int)SlotItemType.eEnd + 1].Icon);
            }
        }
    }

    void Start()
    {
        // Each child must exist under its exact name. Otherwise .gameObject on the null FindChild
        // result throws before refurbishRoleSex runs.
        _itemObj[(int)SlotItemType.eLimitRide] = this.transform.FindChild("LimitRide").gameObject;
        _itemObj[(int)SlotItemType.eLimitPet] = this.transform.FindChild("LimitPet").gameObject;
        _itemObj[(int)SlotItemType.eLimitToubu] = this.transform.FindChild("LimitToubu").gameObject;
        _itemObj[(int)SlotItemType.eLimitShangyi] = this.transform.FindChild("LimitShangyi").gameObject;
        _itemObj[(int)SlotItemType.eLimitXiayi] = this.transform.FindChild("LimitXiayi").gameObject;
        _itemObj[(int)SlotItemType.eGoldCoin] = this.transform.FindChild("GoldCoin").gameObject;
        _itemObj[(int)SlotItemType.eJewel] = this.transform.FindChild("Jewel").gameObject;
        _itemObj[(int)SlotItemType.eLaBa] = this.transform.FindChild("LaBa").gameObject;
        _itemObj[(int)SlotItemType.eRelivePotion] = this.transform.FindChild("RelivePotion").gameObject;
        _itemObj[(int)SlotItemType.eSlotTick] = this.transform.FindChild("SlotTick").gameObject;

        // Runs only after all ten slots are bound, because it indexes every entry of _itemObj.
        refurbishRoleSex();
    }

    void Update()
    {
    }
}
