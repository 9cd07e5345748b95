/*
 * Plain record of one item effect row: an asset, two effect strings and three item-set numbers.
 */
namespace ALLGameTables
{
    public class ItemEffect
    {
        public int ID;
        public string Asset;
        public string Effect1;
        public string Effect2;
        public int ItemSet1;
        public int ItemSet2;
        public int ItemSet3;
    }
}
