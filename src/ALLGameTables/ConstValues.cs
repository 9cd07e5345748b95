/*
 * Holds a shared item ID constant; as a const it is compiled into every caller.
 */
namespace ALLGameTables
{
    public class ConstValues
    {
        public const int BambooCopter_ItemId = 300; 
    }
}
