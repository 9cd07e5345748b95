/*
 * Plain record of one slot item row: role and item IDs, a count, a Prob value, and icon and atlas
 * strings.
 */
namespace ALLGameTables
{
    public class SlotItemTable
    {
        public int ID;
        public int RoleID;
        public int ItemID;
        public int IDTable;
        public int Num;
        public int Prob;
        public string DES;
        public string Icon;
        public string Atlas;
    }
}
