using UnityEngine;
using System.Collections.Generic;

namespace ALLGameTables
{
    /// <summary>
    /// Holds every loaded table and the player's owned data in one shared object reached through
    /// Instance; all other members read the dictionaries that the constructor fills.
    /// </summary>
    public class ReadAllTables
    {
        /// <summary>
        /// Stays null until Instance is first read; the constructor that fills it loads every
        /// table, so the first read carries the whole load cost.
        /// </summary>
        private static ReadAllTables _instance;
        public static ReadAllTables Instance
        {
            get
            {
                // The object is built on the first read. If loading throws, the assignment never
                // happens and _instance stays null, so the next read tries the whole load again.
                if (_instance == null)
                {
                    _instance = new ReadAllTables();
                }
                return _instance;
            }
        }
        //商城购买的物品ID
        public int BuyID;
        public int mypart;
        public int m_BuyTouBuID;
        public int m_BuyShangYiID;
        public int m_BuyXiaYiID;
        public int m_ClothType;
        public int m_CenterPlayerID;
        public int Role_Skill2;
        public int Fly_Skill1;
        public int Fly_Skill2;
        public int Pet_Skill1;
        public int Pet_Skill2;
        public bool m_StartDaoJiShi = false;
        public LanguageTag LanguageType = LanguageTag.chinese;//所有文本表语言设定
        // index of the text table's language columns
        public enum LanguageTag
        {
            chinese = 0,
            English = 1,
            japanese = 2,
            French = 3,
        }
        // the item table's Part codes
        public enum EquipType
        {
            Hat = 1,
            Cloth = 2,
            Pants = 4,
        }
        /// <summary>
        /// 进游戏的时候就读取的表
        /// </summary>
        public Dictionary<int, ItemTable> ItemTables;//物品表
        /// <summary>
        /// Holds the rows whose Defult is 1. Each of them is also added to ItemTables, so this is a
        /// subset and not a separate source.
        /// </summary>
        public Dictionary<int, ItemTable> ItemTablesForever;//初始给的物品表
        public Dictionary<int, TextTable> TextTables;//文本表
        public Dictionary<int, RoleTable> RoleTables;//所有角色表
        public Dictionary<int, RoleLevelTable> RoleLevelTables;//角色等级表
        /// <summary>
        /// Raised once per role row read, so it equals the number of role rows, not the largest
        /// role ID. It sizes OneEquipments, so an item whose Role is above it cannot be stored.
        /// </summary>
        public int m_RoleNum=0;//角色数目
        public Dictionary<int, EquipTable> EquipTables;//装备表
        public Dictionary<int, ShopTable> ShopTables;//商店表
        /// <summary>
        /// Raised once per category 2 shop row, so it matches the entry count of ShopJinBiTables
        /// and L_JinBiTableOrder.
        /// </summary>
        public int m_JinBiNum = 0;
        public Dictionary<int, ShopTable> L_JinBiTableOrder;//key为编号，存储商店类型2
        /// <summary>
        /// 金币商品表
        /// </summary>
        public Dictionary<int, ShopTable> ShopJinBiTables;
        /// <summary>
        /// Raised once per category 1 shop row, matching ShopZhuanShiTables and
        /// L_ZhuangShiTableOrder.
        /// </summary>
        public int m_ZhuanShiNum = 0;
        public Dictionary<int, ShopTable> L_ZhuangShiTableOrder; //key为编号，存储商店类型1
        /// <summary>
        /// 钻石商品表
        /// </summary>
        public Dictionary<int, ShopTable> ShopZhuanShiTables;

        /// <summary>
        /// Counts category 11 rows only; category 12 rows go into L_RMBZhuanShiTableOrder without
        /// raising any counter.
        /// </summary>
        public int m_RMBNum = 0;
        public Dictionary<int, ShopTable> L_RMBTableOrder;//key为编号，存储商店类型11
        /// <summary>
        /// Filled with exactly the same rows and keys as L_RMBTableOrder.
        /// </summary>
        public Dictionary<int, ShopTable> L_RMBJinBiTableOrder;//key为编号，存储商店类型11
        /// <summary>
        /// Only category 12 rows land here, and they reach no other shop view except ShopTables.
        /// </summary>
        public Dictionary<int, ShopTable> L_RMBZhuanShiTableOrder;//key为编号，存储商店类型12
        /// <summary>
        /// RMB商品表
        /// </summary>
        public Dictionary<int, ShopTable> ShopRMBTables;

        /// <summary>
        /// Raised once per category 3 row; those rows are kept only by DisplayOrder, with no
        /// ID-keyed view besides ShopTables.
        /// </summary>
        public int m_VipNum = 0;
        public Dictionary<int, ShopTable> L_VipTableOrder;//key为编号，存储商店类型3
        /// <summary>
        /// Raised once per category 30 row, matching the entries of _douDouShopTableOrder.
        /// </summary>
        public int _douDouShopItemNum = 0;
        public Dictionary<int, ShopTable> _douDouShopTableOrder;//key为编号，存储商店类型30

        /// <summary>
        /// Holds rows with ID up to 10, and _slotWomanTableOrder holds the rest.
        /// getShopDouDouSlotPrizeNum and getShopDouDouSlotPrizeName use the same split to pick the
        /// dictionary.
        /// </summary>
        public Dictionary<int, SlotItemTable> _slotManTableOrder;//key为编号，老虎机男生奖品
        public Dictionary<int, SlotItemTable> _slotWomanTableOrder;//key为编号，老虎机女生奖品
        public int _slotItemNum = 10;
        /// <summary>
        /// 飞机表
        /// </summary>
        public Dictionary<int, CarTable> CarTables;
        /// <summary>
        /// 飞机级别表
        /// </summary>
        public Dictionary<int, CarLevelTable> CarLevelTables;
        /// <summary>
        /// Raised once per car row, in the same loop that fills CarTables.
        /// </summary>
        public int CarNum = 0;

        public Dictionary<int, PetTable> PetTables;
        /// <summary>
        /// 精灵级别表
        /// </summary>
        public Dictionary<int, PetLevelTable> PetLevelTables;
        public Dictionary<int, PetSkillTable> PetSkillTables;
        /// <summary>
        /// Raised once per pet row, in the same loop that fills PetTables.
        /// </summary>
        public int PetNum = 0;

        /// <summary>
        /// One PlayerEquipment per role row, indexed by the item table's Role minus one. It is
        /// built during loading and rebuilt with new objects by ClearData.
        /// </summary>
        public PlayerEquipment[] OneEquipments;

        /// <summary>
        /// 存储技能的表
        /// </summary>
        public Dictionary<int, SkillTable> SkillTables;
        /// <summary>
        /// 被动技能表
        /// </summary>
        public Dictionary<int, PassiveSkillTable> PassiveSkillTables;

        /// <summary>
        /// These are the owned cars, roles, pets and shop items with their remaining time or count.
        /// They are filled by SetCar, SetRole, SetPet and SetShopBagList and emptied by ClearData.
        /// </summary>
        public List<OneCar> Cars = new List<OneCar>();
        public List<OneRole> Roles = new List<OneRole>();
        public List<OnePet> Pets = new List<OnePet>();
        public List<OneShop> Shops = new List<OneShop>();

		public int m_LeftTime = -1;
		public int m_BuyRoleID = -1;
        public int m_ClothIndex = -1;
        public int m_ClothTouBuIndex = -1;
		public int m_ClothShangYiIndex = -1;
		public int m_ClothXiaYiIndex = -1;

        /// <summary>
        /// Worked out at the end of InitItemTables as the largest Toubu, Shangyi or Xiayi value
        /// over all role rows.
        /// </summary>
        public int m_MaxEquipNum=0;//最大装备数目

        /// <summary>
        /// Item rows with IsGift 1 are split by Role: 1 goes here, 2 goes to WomanPresentItemTable,
        /// and any other role reaches neither.
        /// </summary>
        public Dictionary<int, ItemTable> ManPresentItemTable;//男生赠送物品
        public Dictionary<int, ItemTable> WomanPresentItemTable;//女生赠送物品
        public Dictionary<int, CarTable> FlyPresentItemTable;//飞机赠送物品
        public Dictionary<int, PetTable> PetPresentItemTable;//精灵赠送物品
        /// <summary>
        /// Holds the shop rows with category 40, keyed by ID rather than by DisplayOrder.
        /// </summary>
        public Dictionary<int, ShopTable> ItemPresentItemTable;//道具赠送物品

        public Dictionary<int, HuangGuanIconTable> HuangGuangItemTable;
        public Dictionary<int, ItemEffect> ItemEffectTable;
        public bool m_NotEnoughMoney = true;
		/// <summary>
		/// All tables are read synchronously here. Dictionary.Add throws on a repeated key, so a
		/// duplicated ID, Order or DisplayOrder in any table aborts construction.
		/// </summary>
		public ReadAllTables()
        {
            this.InitItemTables();
        }
        /// <summary>
        /// Empties the owned lists here and in ClothNet, QRoleData, FlyData and QPetData. It then
        /// rebuilds the per-role equipment slots from the already-loaded ItemTables. The tables and
        /// the bag registrations made during loading are left as they are.
        /// </summary>
        public void ClearData()//清楚数据， 清楚拥有的数据
        {
            Shops.Clear();
            Pets.Clear();
            Cars.Clear();
            Roles.Clear();
            ClothNet.Instance.expires.Clear();
            ClothNet.Instance.Unlockequipments.Clear();
            QRoleData.Roles.Clear();
            FlyData.Instance.Cars.Clear();
            QPetData.Instance.Pets.Clear();
            // New PlayerEquipment objects replace the old ones, so later SetEquipmentShow calls
            // work on fresh objects rather than on those used before the clear.
            OneEquipments = new PlayerEquipment[m_RoleNum];
            for (int i = 0; i < m_RoleNum; i++)
            {
                OneEquipments[i] = new PlayerEquipment();
            }
            foreach (ItemTable d in this.ItemTables.Values)
            {
                OneEquipment equipment = new OneEquipment();
                equipment.m_ItemTable = d;
                // Role is one-based in the item table, hence the minus one. A Role of 0 or above
                // m_RoleNum throws IndexOutOfRangeException and stops the rebuild partway.
                OneEquipments[d.Role - 1].AddEquip(d.Part, equipment);
            }
        }
        /// <summary>
        /// Reads all JSON files first, then creates new dictionaries, then fills them section by
        /// section. Role rows come before items because the item section sizes OneEquipments from
        /// m_RoleNum. The counters are raised but never reset here, and the static car order
        /// dictionary is only added to, so this method is meant for the single call from the
        /// constructor.
        /// </summary>
        public void InitItemTables()
        {
            List<EquipTable> ets = JSonTable.ReadFromJSonFile<EquipTable>("HuanZhuang/Equip");
            List<ItemTable> its = JSonTable.ReadFromJSonFile<ItemTable>("HuanZhuang/Item");
            List<TextTable> tts = JSonTable.ReadFromJSonFile<TextTable>("HuanZhuang/Text");
            List<RoleTable> roles = JSonTable.ReadFromJSonFile<RoleTable>("HuanZhuang/Role");
            List<RoleLevelTable> roleLevels = JSonTable.ReadFromJSonFile<RoleLevelTable>("HuanZhuang/RoleLevel");
            List<ShopTable> sts = JSonTable.ReadFromJSonFile<ShopTable>("Shop/Shop");
            List<SlotItemTable> slot = JSonTable.ReadFromJSonFile<SlotItemTable>("Shop/Gamble");
            List<CarTable> cts = JSonTable.ReadFromJSonFile<CarTable>("HuanZhuang/Car");
            List<CarLevelTable> ClTs = JSonTable.ReadFromJSonFile<CarLevelTable>("HuanZhuang/CarLevel");
            List<PetTable> PTs = JSonTable.ReadFromJSonFile<PetTable>("HuanZhuang/Pet");
            List<PetLevelTable> PLTs = JSonTable.ReadFromJSonFile<PetLevelTable>("HuanZhuang/PetLevel");
            List<PetSkillTable> PSTs = JSonTable.ReadFromJSonFile<PetSkillTable>("HuanZhuang/PetSkill");
            List<SkillTable> skillTable = JSonTable.ReadFromJSonFile<SkillTable>("HuanZhuang/Skill");
            List<PassiveSkillTable> passiveSkillTable = JSonTable.ReadFromJSonFile<PassiveSkillTable>("HuanZhuang/PassiveSkill");
            List<ItemEffect> itembui = JSonTable.ReadFromJSonFile<ItemEffect>("HuanZhuang/ItemEffect");
            this.ItemTables = new Dictionary<int, ItemTable>();
            this.ItemTablesForever = new Dictionary<int, ItemTable>();
            this.TextTables = new Dictionary<int, TextTable>();
            this.RoleTables = new Dictionary<int, RoleTable>();
            this.RoleLevelTables = new Dictionary<int, RoleLevelTable>();
            this.EquipTables = new Dictionary<int, EquipTable>();
            this.ShopTables = new Dictionary<int, ShopTable>();
            this.CarTables = new Dictionary<int, CarTable>();
            this.CarLevelTables = new Dictionary<int, CarLevelTable>();
            this.ShopZhuanShiTables = new Dictionary<int, ShopTable>();
            this.ShopJinBiTables = new Dictionary<int, ShopTable>();
            this.ShopRMBTables = new Dictionary<int, ShopTable>();

            this.PetTables = new Dictionary<int, PetTable>();
            this.PetLevelTables = new Dictionary<int, PetLevelTable>();
            this.PetSkillTables = new Dictionary<int, PetSkillTable>();

            this.SkillTables = new Dictionary<int, SkillTable>();
            this.PassiveSkillTables = new Dictionary<int, PassiveSkillTable>();
            this.ItemEffectTable = new Dictionary<int, ItemEffect>();

            this.L_JinBiTableOrder = new Dictionary<int, ShopTable>();
            this.L_ZhuangShiTableOrder = new Dictionary<int, ShopTable>();
            this.L_RMBTableOrder = new Dictionary<int, ShopTable>();
            this.L_RMBJinBiTableOrder = new Dictionary<int, ShopTable>();
            this.L_RMBZhuanShiTableOrder = new Dictionary<int, ShopTable>();
            this.L_VipTableOrder = new Dictionary<int, ShopTable>();

            this._douDouShopTableOrder = new Dictionary<int, ShopTable>();

            this._slotManTableOrder = new Dictionary<int, SlotItemTable>();
            this._slotWomanTableOrder = new Dictionary<int, SlotItemTable>();

            this.ManPresentItemTable = new Dictionary<int, ItemTable>();
            this.WomanPresentItemTable = new Dictionary<int, ItemTable>();
            this.FlyPresentItemTable = new Dictionary<int, CarTable>();
            this.PetPresentItemTable = new Dictionary<int, PetTable>();
            this.ItemPresentItemTable = new Dictionary<int, ShopTable>();
            #region 装备表
            // Keys are the row ID; a repeated ID throws ArgumentException from Add.
            foreach (EquipTable t in ets)
            {
                this.EquipTables.Add(t.ID, t);
            }
            #endregion
            #region 角色表
            // This section must stay before the item section, since m_RoleNum is finished here and
            // used there.
            foreach (RoleTable t in roles)
            {
                m_RoleNum++;
                this.RoleTables.Add(t.ID, t);
            }
            #endregion
            #region 技能表
            // Active skills from the Skill file are kept apart from passive ones. The pet time and
            // CD getters read this table, and the bonus getters read PassiveSkillTables.
            foreach (SkillTable t in skillTable)
            {
                this.SkillTables.Add(t.ID, t);
            }
            foreach (PassiveSkillTable t in passiveSkillTable)
            {
                this.PassiveSkillTables.Add(t.ID, t);
            }
            #endregion
            #region 角色级别表
            // Keyed by Order, not ID; the skill lookups get this Order from
            // QRoleCtrl.GetRoleLeveOrder for a role and level.
            foreach (RoleLevelTable t in roleLevels)
            {
                this.RoleLevelTables.Add(t.Order, t);
            }
            #endregion
            #region 物品表
            // One slot per role row, built before any item is placed.
            OneEquipments = new PlayerEquipment[m_RoleNum];
            for (int i = 0; i < m_RoleNum; i++)
            {
                OneEquipments[i] = new PlayerEquipment();
            }
            foreach (ItemTable it in its)
            {
                // Rows with Defult 1 also fall through to ItemTables below, so every item row ends
                // up in ItemTables.
                if (it.Defult == 1)//初始拥有的物品
                {
                    this.ItemTablesForever.Add(it.ID, it);
                }
                this.ItemTables.Add(it.ID, it);

                OneEquipment equipment = new OneEquipment();
                equipment.m_ItemTable = it;
                // Uses the same one-based Role indexing as ClearData, and the equipment is filed
                // under its Part.
                OneEquipments[it.Role - 1].AddEquip(it.Part, equipment);
                // Only parts 1, 2 and 4 are registered with the bag, by item ID and role; items
                // with any other Part are kept only in OneEquipments.
                if (it.Part == 1)
                {
                    PlayerBagControl.m_instance.AddHeadEquips(it.ID, it.Role);
                }
                if (it.Part == 2)
                {
                    PlayerBagControl.m_instance.AddShangyiEquips(it.ID, it.Role);
                }
                if (it.Part == 4)
                {
                    PlayerBagControl.m_instance.AddXiayiEquips(it.ID, it.Role);
                }
                // For example, an item with Role 2 and IsGift 1 ends up in WomanPresentItemTable
                // only.
                if (it.Role == 1 && it.IsGift == 1)
                {
                    this.ManPresentItemTable.Add(it.ID, it);
                }
                if (it.Role == 2 && it.IsGift == 1)
                {
                    this.WomanPresentItemTable.Add(it.ID, it);
                }
            }
            #endregion
            #region 文本表
            foreach (TextTable t in tts)
            {
                this.TextTables.Add(t.ID, t);
            }
            #endregion
            #region 商店表
            // Every row goes into ShopTables by ID, and its Category then picks at most one
            // further branch. DisplayOrder must be unique within a category, because the order
            // views use it as key. For example, a category 11 row with DisplayOrder 3 lands in
            // ShopRMBTables under its ID, in both L_RMBTableOrder and L_RMBJinBiTableOrder under
            // 3, and raises m_RMBNum by one.
            foreach (ShopTable t in sts)
            {
                this.ShopTables.Add(t.ID, t);
                if (t.Category == 2)
                {
                    m_JinBiNum++;
                    this.ShopJinBiTables.Add(t.ID, t);
                    this.L_JinBiTableOrder.Add(t.DisplayOrder, t);
                }
                else if (t.Category == 1)
                {
                    m_ZhuanShiNum++;
                    this.ShopZhuanShiTables.Add(t.ID, t);
                    this.L_ZhuangShiTableOrder.Add(t.DisplayOrder, t);
                }
                else if (t.Category == 11)
                {
                    m_RMBNum++;
                    this.ShopRMBTables.Add(t.ID, t);
                    this.L_RMBTableOrder.Add(t.DisplayOrder, t);
                    this.L_RMBJinBiTableOrder.Add(t.DisplayOrder, t);
                }
                else if (t.Category == 12)
                {
                    this.L_RMBZhuanShiTableOrder.Add(t.DisplayOrder, t);
                }
                else if (t.Category == 3)
                {
                    m_VipNum++;
                    this.L_VipTableOrder.Add(t.DisplayOrder, t);
                }
                else if (t.Category == 30)
                {
                    _douDouShopItemNum++;
                    _douDouShopTableOrder.Add(t.DisplayOrder, t);
                }
                else if (t.Category == 40)
                {
                    this.ItemPresentItemTable.Add(t.ID, t);
                }
            }
            #endregion

            #region 老虎机表
            // IDs up to 10 go to the men's prizes and everything above goes to the women's; for
            // example, ID 11 lands in _slotWomanTableOrder.
            foreach (SlotItemTable t in slot)
            {
                if (t.ID <= 10)
                {
                    _slotManTableOrder.Add(t.ID, t);
                }
                else
                {
                    _slotWomanTableOrder.Add(t.ID, t);
                }
            }
            #endregion


            #region 飞车表
            foreach (CarTable t in cts)
            {
                CarNum++;
                this.CarTables.Add(t.ID, t);
                // FlyData's order dictionary is reached through the type, so it is static and
                // keyed by Order. Car Orders must be unique, and a second load into it throws on
                // the first repeated Order.
                FlyData.mDictCarTableOrders.Add(t.Order, t);
                if (t.IsGift == 1)
                {
                    this.FlyPresentItemTable.Add(t.ID, t);
                }
            }
            #endregion
            #region 飞车级别表
            // Keyed by Order; FlyCtrl.GetFlyLeveOrder supplies that Order in the car skill
            // lookups.
            foreach (CarLevelTable t in ClTs)
            {
                this.CarLevelTables.Add(t.Order, t);
            }
            #endregion
            #region 精灵表
            foreach (PetTable t in PTs)
            {
                this.PetNum++;
                this.PetTables.Add(t.ID, t);
                // Pets are also indexed by Order in QPetData's instance dictionary, so Order must
                // be unique across pet rows.
                QPetData.Instance.mDictPetTableOrders.Add(t.Order, t);
                if (t.IsGift == 1)
                {
                    this.PetPresentItemTable.Add(t.ID, t);
                }
            }
            #endregion
            #region 精灵级别表
            // Keyed by Order; QPetCtrl.GetPetLeveOrder supplies that Order in the pet skill
            // lookups.
            foreach (PetLevelTable t in PLTs)
            {
                this.PetLevelTables.Add(t.Order, t);
            }
            #endregion
            #region 精灵技能表
            foreach (PetSkillTable t in PSTs)
            {
                this.PetSkillTables.Add(t.ID, t);
            }
            #endregion
            // Takes the maximum over all three part values of every role. For example, a role with
            // 3, 5 and 4 and another with 6, 2 and 2 give m_MaxEquipNum 6.
            foreach (int roleid in RoleTables.Keys)
            {
                int toubuid = RoleTables[roleid].Toubu;
                if (toubuid > m_MaxEquipNum)
                {
                    m_MaxEquipNum = toubuid;
                }
                int shangyiid = RoleTables[roleid].Shangyi;
                if (shangyiid > m_MaxEquipNum)
                {
                    m_MaxEquipNum = shangyiid;
                }
                int xiayiid = RoleTables[roleid].Xiayi;
                if (xiayiid > m_MaxEquipNum)
                {
                    m_MaxEquipNum = xiayiid;
                }
            }

            // Item effect rows keyed by ID; this is the last table filled.
            foreach (ItemEffect t in itembui)
            {
                this.ItemEffectTable.Add(t.ID, t);
            }
        }
        /// <summary>
        /// Returns the item's Asset, or an empty string when the ID is not in ItemTables. The
        /// ContainsKey test means an unknown ID never throws here.
        /// </summary>
        public string GetSuitNameByID(int id)
        {
            ItemTable item = this.ItemTables.ContainsKey(id) ? this.ItemTables[id] : null;
            if (item != null)
            {
                return item.Asset;
            }
            return string.Empty;
        }
        //通过物品ID获取 这件物品的位置，比如是布包，脸部，衣服
        public int GetPartTypeByID(int id)
        {
            // Returns the item's Part, or -1 when the ID is not in ItemTables.
            ItemTable item = this.ItemTables.ContainsKey(id) ? this.ItemTables[id] : null;
            if (item != null)
            {
                return item.Part;
            }
            return -1;
        }

        /// <summary>
        /// With type 1, the name text ID comes from EquipTables; with any other value it comes from
        /// JsonReadClass's special item map. The Chinese field of that text row is returned. Each
        /// of the lookups throws KeyNotFoundException on a missing key. The slot prize methods pass
        /// a row's IDTable as the type.
        /// </summary>
        public string getNameByItemId(int itemid, int type = 1)
        {
            int itemnameid = 0;
            if (type == 1)
            {
                itemnameid = this.EquipTables[itemid].Name;
            }
            else
            {
                itemnameid = JsonReadClass.Instance.mSpecialItemMap[itemid].NameText;
            }

            return this.TextTables[itemnameid].Chinese;
        }
        //存储换装数据============================
        /// <summary>
        /// 获取某个角色的在某个部位的，部位的第几个装备
        /// </summary>
        /// <param name="role_id"></param>
        /// <param name="part"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public OneEquipment GetEquipment(int role_id, int part, int index)
        {
            // role_id is used as the array index as is, with no one subtracted, so it is a
            // zero-based slot number here; part and index go straight to PlayerEquipment.GetEquip.
            return OneEquipments[role_id].GetEquip(part, index);
        }
        public void SetEquipmentShow(int itemId, bool show)
        {
            // The item row supplies the role slot and the part, so callers pass only the item ID.
            // An unknown itemId throws KeyNotFoundException.
            ItemTable it = this.ItemTables[itemId];
            OneEquipments[it.Role - 1].SetEquipmentShow(it.Part, itemId, show);
        }
		public void SetEquipmentShow(int itemId, bool show,int leftTime)
		{
			// Same lookup as the two-argument overload, and leftTime is passed on unchanged.
			ItemTable it = this.ItemTables[itemId];
			OneEquipments[it.Role - 1].SetEquipmentShow(it.Part, itemId, show,leftTime);
		}
        /// <summary>
        /// Judges whether the item belongs to the role.
        /// </summary>
        /// <returns><c>true</c>, if the item belongs to the role, <c>false</c> otherwise.</returns>
        public bool JudgeItemidOwerRoleID(int roleId,int itemId)
        {
	        // Returns true only when the item exists with a non-null row and its Role equals
	        // roleId. roleId is compared with the table's one-based Role, not with an
	        // OneEquipments index.
	        if(ItemTables.ContainsKey(itemId) && ItemTables[itemId]!=null)
	        {
		        ItemTable it= this.ItemTables[itemId];
		        if(it.Role==roleId)
		        {
			        return true;
		        }else{
			        return false;
		        }
	        }else
	        {  
		        return false;
	        }
        }
        //=======================飞车数据========================
        public void SetCar(int carId, int leftTime, int forever)
        {
            // Searches by ID. A found car gets leftTime stored as given, not added, and its
            // I_Forever is replaced only while it is non-zero. For example, a car already at
            // I_Forever 0 keeps 0 whatever forever is passed. An unknown ID gets a new entry with
            // all three values.
            for (int i = 0; i < Cars.Count; i++)
            {
                if (Cars[i].I_CarId == carId)
                {
                    Cars[i].I_CarId = carId;
                    Cars[i].I_LeftTime = leftTime;
                    if (Cars[i].I_Forever!=0)
                    {
                        Cars[i].I_Forever = forever;
                    }
                    
                    return;
                }
            }
            OneCar oneCar = new OneCar();
            oneCar.I_CarId = carId;
            oneCar.I_LeftTime = leftTime;
            oneCar.I_Forever = forever;
            Cars.Add(oneCar);
        }
        /// <summary>
        /// carId is matched against I_RoleId. A found role changes only while it is not yet forever
        /// (I_Forever 1): forever is then stored and leftTime is added to the remaining time. For
        /// example, I_LeftTime 1000 plus leftTime 500 gives 1500. A forever role stays as it is,
        /// and an unknown ID gets a new entry.
        /// </summary>
        public void SetRole(int carId, int leftTime, int forever)
        {
            for (int i = 0; i < Roles.Count; i++)
            {
                if (Roles[i].I_RoleId == carId)
                {
                    Roles[i].I_RoleId = carId;
                    if (Roles[i].I_Forever != 1)
                    {
                        Roles[i].I_Forever = forever;
                        Roles[i].I_LeftTime += leftTime;
                    }
                    return;
                }
            }
            OneRole oneCar = new OneRole();
            oneCar.I_RoleId = carId;
            oneCar.I_LeftTime = leftTime;
            oneCar.I_Forever = forever;
            Roles.Add(oneCar);
        }

        //============================
        public void SetPet(int petId, int leftTime, int forever,int level)
        {
            // Uses the same time rule as SetRole: a found pet's time and forever flag change only
            // while it is not yet forever (I_Forever 1). Its level only ever goes up; for example, an owned level 2
            // stays 2 when level 1 is passed. An unknown pet gets a new entry with all values as
            // given.
            for (int i = 0; i < Pets.Count; i++)
            {
                if (Pets[i].I_PetId == petId)
                {
                    Pets[i].I_PetId = petId;
                    if (Pets[i].I_Forever != 1)
                    {
                        Pets[i].I_Forever = forever;
                        Pets[i].I_LeftTime += leftTime;
                    }
                    
                    if (Pets[i].level<level)
                    {
                        Pets[i].level = level;
                    }
                    return;
                }
            }
            OnePet oneCar = new OnePet();
            oneCar.I_PetId = petId;
            oneCar.I_LeftTime = leftTime;
            oneCar.I_Forever = forever;
            oneCar.level = level;
            Pets.Add(oneCar);
        }
        /// <summary>
        /// Adds level to every matching entry, since the loop does not stop at the first match. The
        /// result is capped at 3. Returns true only once the cap is reached: for example, level 2
        /// plus 1 gives 3 and true, while level 1 plus 1 gives 2 and false. No match also returns
        /// false.
        /// </summary>
        public bool SetPet(int petId, int level)
        {
            for (int i = 0; i < Pets.Count; i++)
            {
                if (Pets[i].I_PetId == petId)
                {
                    Pets[i].I_PetId = petId;
                    Pets[i].level += level;
                    if (Pets[i].level >= 3)
                    {
                        Pets[i].level = 3;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the level of the first matching entry, or -1 when the pet is not in Pets.
        /// </summary>
        public int GetPetLevel(int petId)
        {
            for (int i = 0; i < Pets.Count; i++)
            {
                if (Pets[i].I_PetId == petId)
                {
                    return Pets[i].level;                   
                }
            }
            return -1;
        }
        /// <summary>
        /// Adds number to an existing entry's count or creates a new entry with it. A negative
        /// number lowers the count with no floor at zero.
        /// </summary>
        public void SetShopBagList(int item_id, int number)
        {
            for (int i = 0; i < Shops.Count; i++)
            {
                if (Shops[i].item_id == item_id)
                {
                    Shops[i].item_id = item_id;
                     Shops[i].number += number;                  
                    return;
                }
            }
            OneShop oneShop = new OneShop();
            oneShop.item_id = item_id;
            oneShop.number = number;
            Shops.Add(oneShop);
        }
        /// <summary>
        /// Overwrites the count only for an item already in Shops; an unknown item_id is ignored
        /// rather than added.
        /// </summary>
        public void SetShopBagByID(int item_id, int number)
        {
            for (int i = 0; i < Shops.Count; i++)
            {
                if (Shops[i].item_id == item_id)
                {
                    Shops[i].number = number;
                    return;
                }
            }          
        }
        /// <summary>
        /// Returns 0 when the item is not in Shops, so an unowned item reads the same as an owned
        /// count of zero.
        /// </summary>
        public int GetNumByShopID(int item_id)
        {
            for (int i = 0; i < Shops.Count; i++)
            {
                if (Shops[i].item_id == item_id)
                {
                    return Shops[i].number;
                }
            }
            return 0;
        }

        /// <summary>
        /// leftTime is in milliseconds, and the string shows only the largest whole unit above
        /// zero, or "(0S)" when there is none; -1 returns null. For example, 90,000,000 gives day 1 and "(1Day)", while 5,400,000
        /// gives day 0, hour 1 and "(1H)".
        /// </summary>
        public string ShowLeftTime(int leftTime)
        {
            if (leftTime != -1)
            {
                string time = "(";
                // Integer division drops the remainder, so 47 hours (169,200,000 ms) still shows
                // as "(1Day)".
                int day = leftTime / 1000 / 60 / 60 / 24;
                if (day > 0)
                {
                    time = time + day + "Day)";
                }
                else
                {
                    int hour = leftTime / 1000 / 60 / 60;
                    if (hour > 0)
                    {
                        time = time + hour + "H)";
                    }
                    else
                    {
                        int minu = leftTime / 1000 / 60;
                        if (minu > 0)
                        {
                            time = time + minu + "M)";
                        }
                        else
                        {
                            int sec = leftTime / 1000;
                            if (sec > 0)
                            {
                                time = time + sec + "S)";
                            }
                            else
                            {
                                time = time + "0S)";
                            }
                        }
                    }
                }
                return time;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the role's level from QRoleData, treats a level below 1 as level 1, and returns
        /// the level row's Skill2. A roleid at or below zero returns 0, though GetRoleLevel has
        /// already been called by then.
        /// </summary>
        public int GetRoleSki1l2(int roleid)
        {
            int roleLevel = QRoleData.Instance.GetRoleLevel(roleid);
            int SkillId = 0;
            if (roleid <= 0)
            {
                return SkillId;
            }
      
            if (roleLevel < 1)
            {
                // Order comes from QRoleCtrl for the role and level, and the level row is looked
                // up by that Order. A missing Order throws KeyNotFoundException.
                int Order = QRoleCtrl.m_pInstance.GetRoleLeveOrder(roleid, 1);
                SkillId = ReadAllTables.Instance.RoleLevelTables[Order].Skill2;
            }
            else
            {
                int Order = QRoleCtrl.m_pInstance.GetRoleLeveOrder(roleid, roleLevel);
                SkillId = ReadAllTables.Instance.RoleLevelTables[Order].Skill2;
            }
            return SkillId;


        }
        /// <summary>
        /// Same pattern as GetRoleSki1l2 for a car: the level comes from FlyData, the Order from
        /// FlyCtrl, and the result is the CarLevelTables row's Skill1.
        /// </summary>
        public int GetFlySki1l1(int flyid)
        {
            int flyLevel = FlyData.Instance.GetCarLevel(flyid);
            int SkillId = 0;
            if (flyid <= 0)
            {
                return SkillId;
            }
            
            if (flyLevel < 1)
            {
                int Order = FlyCtrl.Instance.GetFlyLeveOrder(flyid, 1);
                SkillId = ReadAllTables.Instance.CarLevelTables[Order].Skill1;
            }
            else
            {
                int Order = FlyCtrl.Instance.GetFlyLeveOrder(flyid, flyLevel);
                SkillId = ReadAllTables.Instance.CarLevelTables[Order].Skill1;
            }
                     
            return SkillId;
            
        }
        /// <summary>
        /// Same as GetFlySki1l1 but returns the car level row's Skill2.
        /// </summary>
        public int GetFlySki1l2(int flyid)
        {
            int flyLevel = FlyData.Instance.GetCarLevel(flyid);
            int SkillId = 0;
            if (flyid <= 0)
            {
                return SkillId;
            }
     
            if (flyLevel < 1)
            {
                int Order = FlyCtrl.Instance.GetFlyLeveOrder(flyid, 1);
                SkillId = ReadAllTables.Instance.CarLevelTables[Order].Skill2;
            }
            else
            {
                int Order = FlyCtrl.Instance.GetFlyLeveOrder(flyid, flyLevel);
                SkillId = ReadAllTables.Instance.CarLevelTables[Order].Skill2;
            }

            return SkillId;
           
        }
        /// <summary>
        /// Pet version of the same pattern: the level comes from QPetData, the Order from QPetCtrl,
        /// and the result is the PetLevelTables row's Skill1.
        /// </summary>
        public int GetPetSki1l1(int Petid)
        {
            int PetLevel = QPetData.Instance.GetPetLevel(Petid);
            int SkillId = 0;

            if (Petid <= 0)
            {
                return SkillId;
            }
            if (PetLevel < 1)
            {
                int Order = QPetCtrl.m_pInstance.GetPetLeveOrder(Petid, 1);
                SkillId = ReadAllTables.Instance.PetLevelTables[Order].Skill1;
            }
            else
            {
                int Order = QPetCtrl.m_pInstance.GetPetLeveOrder(Petid, PetLevel);
                SkillId = ReadAllTables.Instance.PetLevelTables[Order].Skill1;
            }
            return SkillId;
        }
        /// <summary>
        /// Same as GetPetSki1l1 but returns the pet level row's Skill2.
        /// </summary>
        public int GetPetSki1l2(int Petid)
        {
            int PetLevel = QPetData.Instance.GetPetLevel(Petid);
            int SkillId = 0;
            if (Petid <= 0  )
            {
                return SkillId;
            }
            if (PetLevel < 1)
            {
                int Order = QPetCtrl.m_pInstance.GetPetLeveOrder(Petid, 1);
                SkillId = ReadAllTables.Instance.PetLevelTables[Order].Skill2;
            }
            else
            {
                int Order = QPetCtrl.m_pInstance.GetPetLeveOrder(Petid, PetLevel);
                SkillId = ReadAllTables.Instance.PetLevelTables[Order].Skill2;
            }
            return SkillId;
        }

        /// <summary>
        /// Resolves the pet's level row Skill1 as in GetPetSki1l1, then returns that skill's
        /// BuffTime from SkillTables, not from PassiveSkillTables.
        /// </summary>
        public int GetPetSki1lTime(int Petid)
        {
            int PetLevel = QPetData.Instance.GetPetLevel(Petid);
            int SkillId = 0;
            int skillTime = 0;
            if (Petid <= 0)
            {
                return skillTime;
            }
            if (PetLevel < 1)
            {
                int Order = QPetCtrl.m_pInstance.GetPetLeveOrder(Petid, 1);
                SkillId = ReadAllTables.Instance.PetLevelTables[Order].Skill1;
                skillTime = ReadAllTables.Instance.SkillTables[SkillId].BuffTime;
            }
            else
            {
                int Order = QPetCtrl.m_pInstance.GetPetLeveOrder(Petid, PetLevel);
                SkillId = ReadAllTables.Instance.PetLevelTables[Order].Skill1;
                skillTime = ReadAllTables.Instance.SkillTables[SkillId].BuffTime;
            }
            return skillTime;
        }

        /// <summary>
        /// Same resolution as GetPetSki1lTime, but returns CDTime.
        /// </summary>
        public int GetPetSki1lCDTime(int Petid)
        {
            int PetLevel = QPetData.Instance.GetPetLevel(Petid);
            int SkillId = 0;
            int skillCDTime = 0;

            if (Petid <= 0)
            {
                return skillCDTime;
            }
            if (PetLevel < 1)
            {
                int Order = QPetCtrl.m_pInstance.GetPetLeveOrder(Petid, 1);
                SkillId = ReadAllTables.Instance.PetLevelTables[Order].Skill1;
                skillCDTime = ReadAllTables.Instance.SkillTables[SkillId].CDTime;
            }
            else
            {
                int Order = QPetCtrl.m_pInstance.GetPetLeveOrder(Petid, PetLevel);
                SkillId = ReadAllTables.Instance.PetLevelTables[Order].Skill1;
                skillCDTime = ReadAllTables.Instance.SkillTables[SkillId].CDTime;
            }
            return skillCDTime;
        }

        /// <summary>
        /// Passes its fixed effect code to GetRoleSkillEffectValue, so it returns 0 when neither of
        /// the role's base skills carries that effect. The next two methods work the same way with
        /// their own codes.
        /// </summary>
        public float GetPetSkillTimeAdd(int Roleid)
        {
            
            
            float value = 0.0f;
            value = GetRoleSkillEffectValue(Roleid, 101);
            
            return value;
        }

        public float GetPetSkilCDTimeAdd(int Roleid)
        {
            float value = 0.0f;
            value = GetRoleSkillEffectValue(Roleid, 102);
            return value;
        }

        public float GetPVEScoreAdd(int Roleid)
        {
            float value = 0.0f;
            value = GetRoleSkillEffectValue(Roleid, 91);
            return value;
        }

        /// <summary>
        /// Each car wrapper from here on passes its own fixed code to GetFlySkillEffectValue and
        /// returns 0 when neither of the car's base skills carries it.
        /// </summary>
        public float GetComboSpeedAdd(int Flyid)
        {
            float value = 0.0f;
            value = GetFlySkillEffectValue(Flyid, 1);
            return value;
        }

        public float GetComboTimeAdd(int Flyid)
        {
            float value = 0.0f;
            value = GetFlySkillEffectValue(Flyid, 2);
            return value;
        }

        public int GetScorePerKm(int Flyid)
        {
            int score = 0;

            // The cast drops the fraction, so a value of 2.7 becomes 2;
            // GetObstacleCollisionScoeAdd and AllfruitCoinAddEnergyForPVE do the same.
            score = (int)GetFlySkillEffectValue(Flyid, 3);
            return score;
        }

        public float GetCloudScoreAdd(int Flyid)
        {
            float value;
            value = GetFlySkillEffectValue(Flyid, 4);
            return value;
        }

        public float GetSmallCoinScoreAdd(int Flyid)
        {
            float value;
            value = GetFlySkillEffectValue(Flyid, 5);
            return value;
        }

        public float GetMiddleCoinScoreAdd(int Flyid)
        {
            float value;
            value = GetFlySkillEffectValue(Flyid, 6);
            return value;
        }

        public float GetAllCoinScoreAdd(int Flyid)
        {
            float value;
            value = GetFlySkillEffectValue(Flyid, 7);
            return value;
        }

        public int GetObstacleCollisionScoeAdd(int Flyid)
        {
            int score = 0;

            score = (int)GetFlySkillEffectValue(Flyid, 8);
            return score;
        }

        public float GetBossScoreAdd(int Flyid)
        {
            float value;
            value = GetFlySkillEffectValue(Flyid, 9);
            return value;
        }

        public int AllfruitCoinAddEnergyForPVE(int Flyid)
        {
            int score = 0;

            score = (int)GetFlySkillEffectValue(Flyid, 10);
            return score;
        }
        /// <summary>
        /// Pet wrappers pass their code to GetPetSki1lEffectValue, which looks only at the pet's
        /// Skill2.
        /// </summary>
        public float AllfruitItemScoreAddForPVE(int Petid)
        {
            float value;
            value = GetPetSki1lEffectValue(Petid, 31);
            return value;
        }

        public float WatermelonItemScoreAdd(int Petid)
        {
            float value;
            value = GetPetSki1lEffectValue(Petid, 32);
            return value;
        }

        public float OrangeItemScoreAdd(int Petid)
        {
            float value;
            value = GetPetSki1lEffectValue(Petid, 33);
            return value;
        }

        public float KiwiItemScoreAdd(int Petid)
        {
            float value;
            value = GetPetSki1lEffectValue(Petid, 34);
            return value;
        }


        /// <summary>
        /// Item wrappers pass their code to GetItemSki1lEffectValue, which looks only at the item's
        /// Effect1, so each item carries at most one of these bonuses.
        /// </summary>
        public float GetPVESprintTimeAdd(int Itemid)
        {
            float value;
            value = GetItemSki1lEffectValue(Itemid, 61);
            return value;
        }


        public float GetPVEMagnetTimeAdd(int Itemid)
        {
            
            float value;
            value = GetItemSki1lEffectValue(Itemid, 62);
            return value;
        }


        public float GetPVEWingTimeAdd(int Itemid)
        {
            float value;
            value = GetItemSki1lEffectValue(Itemid, 63);
            return value;
        }







        public float AllModeEndCoinAdd(int Itemid)
        {
            float value;
            value = GetItemSki1lEffectValue(Itemid, 71);
            return value;
        }

        public float AllModeEndExpAdd(int Itemid)
        {
            float value;
            value = GetItemSki1lEffectValue(Itemid, 72);
            return value;
        }

        public float PVPEndDouDouAdd(int Itemid)
        {
            float value;
            value = GetItemSki1lEffectValue(Itemid, 73);
            return value;
        }
        public float GetPVPSanyecaoTimeAdd(int Itemid)
        {
            float value;
            value = GetItemSki1lEffectValue(Itemid, 74);
            return value;
        }

        public float GetPVPXueqiuTimeAdd(int Itemid)
        {
            float value;
            value = GetItemSki1lEffectValue(Itemid, 75);
            return value;
        }

        public float GetPVPUFOTimeAdd(int Itemid)
        {
            float value;
            value = GetItemSki1lEffectValue(Itemid, 76);
            return value;
        }


        public float GetPVPRevertTimeAdd(int Itemid)
        {
            float value;
            value = GetItemSki1lEffectValue(Itemid, 77);
            return value;
        }
        public float GetPVPSpeedUPTimeAdd(int Itemid)
        {
            float value;
            value = GetItemSki1lEffectValue(Itemid, 78);
            return value;
        }

        public float GetPVPDefensiveShieldTimeAdd(int Itemid)
        {
            float value;
            value = GetItemSki1lEffectValue(Itemid, 79);
            return value;
        }

        /// <summary>
        /// Uses the same split by ID as loading; an ID missing from the chosen dictionary throws
        /// KeyNotFoundException.
        /// </summary>
        public int getShopDouDouSlotPrizeNum(int id)
        {
            if (id <= 10)
            {
                return _slotManTableOrder[id].Num;
            }
            else
            {
                return _slotWomanTableOrder[id].Num;
            }
        }

        /// <summary>
        /// The row's IDTable decides which table getNameByItemId reads the name from: 1 means
        /// EquipTables, any other value means the special item map.
        /// </summary>
        public string getShopDouDouSlotPrizeName(int id)
        {
            if (id <= 10)
            {
                return getNameByItemId(_slotManTableOrder[id].ItemID, _slotManTableOrder[id].IDTable);
            }
            else
            {
                return getNameByItemId(_slotWomanTableOrder[id].ItemID, _slotWomanTableOrder[id].IDTable);
            }
        }


        /// <summary>
        /// The source is chosen by numeric range of id, and the ranges do not overlap, so at most
        /// one branch fills the names. For example, id 500 reads the special item map, and id
        /// 1000100 matches no branch because that test is strict. When nothing matches, both names
        /// stay empty, and the method logs and returns with the sprite unchanged.
        /// </summary>
        public void ChangeIconAtlasAndNameById(UISprite sprite, int id)
        {
            string iconName = string.Empty;
            string atlasName = string.Empty;
            if (id > 10000000 && id < 20000000)
            {
                iconName = JsonReadClass.Instance.mHuangguanMap[id].Icon;
                atlasName = JsonReadClass.Instance.mHuangguanMap[id].Atlas;
            }
            if (id > 1000100 && id < 5000000)
            {
                iconName = EquipTables[id].Icon;
                atlasName = EquipTables[id].Atlas;
            }
            if (id >= 100 && id < 1000)
            {
                iconName = JsonReadClass.Instance.mSpecialItemMap[id].Icon;
                atlasName = JsonReadClass.Instance.mSpecialItemMap[id].Atlas;
            }
            if (iconName.Length == 0 || atlasName.Length == 0)
            {
                Debug.Log("atlas error~~~ ");
                return;
            }
            Helper.SetAtals(atlasName, sprite);
            sprite.spriteName = iconName;
        }

        /// <summary>
        /// The role row's Skill1 and Skill2 decide which slot carries the requested effect, and the
        /// value is then read from the same slot of the level row. So the base row picks the kind
        /// of bonus and the level picks its strength. For example, with effect 91 and Skill1's
        /// Effect equal to 91, the result is the Value of the level row's Skill1. Skill2 is checked
        /// only when Skill1 does not match, and 0 is returned when neither matches.
        /// </summary>
        private float GetRoleSkillEffectValue(int Roleid, int effect)
        {
            float value = 0.0f;

            if (Roleid <= 0)
            {
                return value;
            }

            int roleLevel = QRoleData.Instance.GetRoleLevel(Roleid);
            int Order = 0;
            // A level below 1 uses the level 1 row, the same fallback as GetRoleSki1l2.
            if (roleLevel < 1)
            {
                Order = QRoleCtrl.m_pInstance.GetRoleLeveOrder(Roleid, 1);
    
            }
            else
            {
                Order = QRoleCtrl.m_pInstance.GetRoleLeveOrder(Roleid, roleLevel);
            }
            int SkillId = ReadAllTables.Instance.RoleTables[Roleid].Skill1;
            int skillEffect = ReadAllTables.Instance.PassiveSkillTables[SkillId].Effect;
            if (effect != skillEffect)
            {
                SkillId = ReadAllTables.Instance.RoleTables[Roleid].Skill2;
                skillEffect = ReadAllTables.Instance.PassiveSkillTables[SkillId].Effect;
                if (effect != skillEffect)
                {
                    return value;
                }
                SkillId = ReadAllTables.Instance.RoleLevelTables[Order].Skill2;
            }
            else
            {
                SkillId = ReadAllTables.Instance.RoleLevelTables[Order].Skill1;
            }

            value = ReadAllTables.Instance.PassiveSkillTables[SkillId].Value;
            
            return value;
        }

        /// <summary>
        /// Same slot matching as GetRoleSkillEffectValue, with CarTables for the base skills and
        /// CarLevelTables for the level row, whose Order comes from FlyCtrl.
        /// </summary>
        private float GetFlySkillEffectValue(int Flyid, int effect)
        {
            float value = 0.0f;

            if (Flyid <= 0)
            {
                return value;
            }

            int FlyLevel = FlyData.Instance.GetCarLevel(Flyid);
            int Order = 0;
            if (FlyLevel < 1)
            {
                Order = FlyCtrl.Instance.GetFlyLeveOrder(Flyid, 1);
            }
            else
            {
                Order = FlyCtrl.Instance.GetFlyLeveOrder(Flyid, FlyLevel);
            }
            int SkillId = ReadAllTables.Instance.CarTables[Flyid].Skill1;
            int skillEffect = ReadAllTables.Instance.PassiveSkillTables[SkillId].Effect;
            if (effect != skillEffect)
            {
                SkillId = ReadAllTables.Instance.CarTables[Flyid].Skill2;
                skillEffect = ReadAllTables.Instance.PassiveSkillTables[SkillId].Effect;
                if (effect != skillEffect)
                {
                    return value;
                }
                SkillId = ReadAllTables.Instance.CarLevelTables[Order].Skill2;
            }
            else
            {
                SkillId = ReadAllTables.Instance.CarLevelTables[Order].Skill1;
            }

            value = ReadAllTables.Instance.PassiveSkillTables[SkillId].Value;

            return value;

        }

        /// <summary>
        /// Only the pet's Skill2 is compared; on a mismatch it returns 0 before the level is looked
        /// up. On a match the value comes from the level row's Skill2, with a level below 1 treated
        /// as 1.
        /// </summary>
        private float GetPetSki1lEffectValue(int Petid, int effect)
        {
            float value = 0.0f;

            if (Petid <= 0)
            {
                return value;
            }

            int SkillId = ReadAllTables.Instance.PetTables[Petid].Skill2;
            int skillEffect = ReadAllTables.Instance.PassiveSkillTables[SkillId].Effect;
            if (effect != skillEffect)
            {
                return value;
            }
            int PetLevel = QPetData.Instance.GetPetLevel(Petid);
            int Order = 0;
            if (PetLevel < 1)
            {

                Order = QPetCtrl.m_pInstance.GetPetLeveOrder(Petid, 1);

            }
            else
            {
                Order = QPetCtrl.m_pInstance.GetPetLeveOrder(Petid, PetLevel);
            }

                SkillId = ReadAllTables.Instance.PetLevelTables[Order].Skill2;

            value = ReadAllTables.Instance.PassiveSkillTables[SkillId].Value;
            return value;
        }

        /// <summary>
        /// An item's Effect1 names a passive skill directly, with no level row involved. A value of
        /// 0 or below means the item has no skill and gives 0. An Itemid missing from ItemTables
        /// throws KeyNotFoundException.
        /// </summary>
        private float GetItemSki1lEffectValue(int Itemid, int effect)
        {
            float value = 0.0f;
            
            if (Itemid <= 0)
            {
                return value;
            }

            int SkillId = ReadAllTables.Instance.ItemTables[Itemid].Effect1;
            if (SkillId > 0)
            {
                int skillEffect = ReadAllTables.Instance.PassiveSkillTables[SkillId].Effect;
                if (effect == skillEffect)
                {
                    value = ReadAllTables.Instance.PassiveSkillTables[SkillId].Value;
                }
            }


            return value;
        }
    }
    
}
