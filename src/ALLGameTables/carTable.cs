/*
 * Plain record of one car row: like PetTable, Name and DesText are ints, and it adds Movement,
 * Type, Action and a string Effect; Hot, New, Discount and IsGift are ints.
 */
using System;
namespace ALLGameTables
{
    public class CarTable
    {
        public int ID;
        public int Name;
        public string NameIcon;
        public string Asset;
        public int DesText;
        public int Movement;
        public int Type;
        public int Order;
        public int EquipID;
        public int Skill1;
        public int Skill2;
        public int Hot;
        public int New;
        public int Discount;
        public int TopLevel;
        public int IsGift;
        public string Effect;
        public int Action;
  }

}
