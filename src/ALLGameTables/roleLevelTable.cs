/*
 * Plain record of one role level row; it is like the pet and car level rows but has three skills.
 */
namespace ALLGameTables
{
   public class RoleLevelTable
    {
        public int ID;
        public int Skill1;
        public int Skill2;
        public int Skill3;
        public int LV;
        public int Currency;
        public int UpgradePrice;
        public int Order;
    }
}
