/*
 * Pairs a pet table row with the tile's position in the pet list.
 */
using ALLGameTables;

class QPetSmallItemData
{
    public PetTable mTable;
    public int m_pIndex;

}
