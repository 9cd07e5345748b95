/*
 * Plain record of one pet row: Name and DesText are stored as ints rather than text, next to
 * string icon and asset names and the int fields Hot, New, Discount and IsGift.
 */
namespace ALLGameTables
{
    public class PetTable
    {
        public int ID;
        public int Name;
        public string NameIcon;
        public string Asset;
        public int DesText;
        public int EquipID;
        public string PetSkillIcon;
        public int Skill1;
        public int Skill2;
        public float PVP_Percent;
        public int Order;
        public int Hot;
        public int New;
        public int Discount;
        public int TopLevel;
        public int IsGift;
    }
}
