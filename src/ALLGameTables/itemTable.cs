/*
 * One item row plus a small icon row. PlayerClothData branches on Part, where 1, 2 and 4 select
 * the head, upper and lower clothing slots, and follows EquipID into the equip rows; ParseSelect
 * shows Icon.
 */
using System;
namespace ALLGameTables
{
    public class ItemTable
    {
        public  int ID;
        public  int Name;
        public  int Role;
        public  int Type;
        public  string Icon;
        public  string Asset;
        public  int DesText;
        public  int Part;
        public  int Effect1;
        public  int Effect2;
        public  int EquipID;
        public int Defult;
        public int Hot;
        public int New;
        public int Discount;
        public int IsGift;
    }
}

namespace ALLGameTables
{
    public class HuangGuanIconTable
    {
        public int ID;
        public string Icon;
    }
}
