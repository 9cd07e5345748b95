/*
 * Per-cell data: the car table row, the list index and the owned flag.
 */
using UnityEngine;
using ALLGameTables;



class FlySmallItemData
{
    public CarTable mTable;
    public int m_pIndex;
    public bool m_pLock;
}
