/*
 * Runtime containers for what a player owns: equipment entries grouped into four numbered
 * categories, plus per-car, per-role, per-clothing, per-pet and shop records. PlayerEquipment
 * keeps one ArrayList per category. Callers pass a category number from 1 to 4, which every method
 * turns into an array index by subtracting one. Entries are matched by their m_ItemTable.ID, so
 * the SetEquipmentShow overloads need m_ItemTable filled on every stored OneEquipment.
 */
namespace ALLGameTables {
    /**
     * 装备详细信息
     * 
     * */
    using System.Collections;

    /// <summary>
    /// Joins the static item and equip rows with per-player state; LeftTime and itemid are set by
    /// the four-argument SetEquipmentShow.
    /// </summary>
    public  class OneEquipment
    {
        public ItemTable m_ItemTable;
        public EquipTable m_EquipTable;
        public bool m_Show;
        public int LeftTime;
        public int itemid;
    }

    /**
     * 装备F分类
     * 
     * */
    public class PlayerEquipment
    {
        /**
         * 角色装备列表
         * 
         * */
        public ArrayList[] OneEquipments = new ArrayList[4];

        /// <summary>
        /// Fills all four slots with empty lists so later calls never index a null list.
        /// </summary>
        public PlayerEquipment()
        {
            for(int i=0;i<4;i++)
            {
                OneEquipments[i] = new ArrayList();
            }
        }
        /// <summary>
        /// A type of 0 or above 4 throws IndexOutOfRangeException; duplicates are appended without
        /// any check.
        /// </summary>
        public void AddEquip(int type,OneEquipment equip)
        {
            OneEquipments[type-1].Add(equip);
        }
        //获得某一装备
        public OneEquipment GetEquip(int type,int index)
        {
            // Only a non-positive type or a negative index yields null; a type above 4 or an index
            // at or past Count still throws.
            if(type <= 0 || index < 0)
            {
                return null;
            }
            return (OneEquipment)OneEquipments[type-1][index];
        }
        //设置装备是否需要显示
        public void SetEquipmentShow(int type,int id,bool show)
        {
            // Every entry with a matching ID is updated, not just the first, so duplicates change
            // together.
            for(int i=0;i<OneEquipments[type-1].Count;i++)
            {
                OneEquipment one = (OneEquipment)OneEquipments[type-1][i];
                if(one.m_ItemTable.ID == id)
                {
                    one.m_Show = show;
                }
            }
        }
        //设置服装是否要显示(解决开服送服装状态下服装不正确的问题)
        public void SetEquipmentShow(int type, int itemid, bool show,int leftTime)
        {
            for (int i = 0; i < OneEquipments[type - 1].Count; i++)
            {
                OneEquipment one = (OneEquipment)OneEquipments[type - 1][i];
                if (one.m_ItemTable.ID == itemid)
                {
                    one.m_Show = show;
                    one.LeftTime = leftTime;
                    one.itemid = itemid;
                }
            }
        }

        public int GetEquipIds(int type)
        {
            for (int i = 0; i < OneEquipments[type - 1].Count; i++)
            {
                // Returns the first entry's itemid, or 0 when the category is empty; itemid stays
                // 0 unless the four-argument overload set it.
                OneEquipment one = (OneEquipment)OneEquipments[type - 1][0];
                return one.itemid;
            }
            return 0;
        }
    }

    /**
     * 小车详细信息
     * 
     * */
    public class OneCar
    {
        public int I_CarId;
        public bool B_IsHave;
        public bool B_IsUsed;
        public int I_LeftTime;
        public int Level;
        /// <summary>
        /// Starts at -2 rather than 0; OneRole, OneCloth and OnePet use the same starting value.
        /// </summary>
        public int I_Forever = -2;
    }

    /**
     * 角色详细信息
     * 
     * */
    public class OneRole
    {
        public int I_RoleId;
        public bool B_IsHave;
        public bool B_IsUsed;
        public int I_LeftTime;
        public int Level;
        public int I_Forever = -2;
        public int FullLevel = 40;

        /// <summary>
        /// The three clothing IDs start at -1 instead of 0.
        /// </summary>
        public int HeadId = -1;
        public int ClothId = -1;
        public int PantsId = -1;
    }
    /**
   * 角色装扮详细信息
   * 
   * 
   * */
    public class OneCloth
    {
        public int ID;
        public int lefttime;
        public int forever = -2;
    }
    /**
     * 宠物详细信息
     * 
     * */
    public  class OnePet
    {
        public int I_PetId;
        public bool B_IsHave;
        public bool B_IsUsed;
        public int I_LeftTime;
        public int level;
        public int I_Forever = -2;
    }

    public class OneShop
    {
        public int item_id;
        public int number;
    }
}
