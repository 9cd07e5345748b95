/*
 * One equip row. PlayerClothData reads Currency and Price from it: Currency 0 or 1 picks the gold
 * or diamond total, and 2 sets a vip flag.
 */
using System;
namespace ALLGameTables
{
    public class EquipTable
    {
        public int ID;
        public int ItemID;
        public int Type;
        public int TimeLimit;
        public int Time;
        public int Currency;
        public int Price;
        public int Name;
        public string Icon;
        public string Atlas;
    }
}
