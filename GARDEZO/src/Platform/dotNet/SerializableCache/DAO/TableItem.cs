/*
 * Serialized data table holding its key, its binary form, and a TableType that tells Restore which
 * converter rebuilds it.
 */
namespace GARDEZO.Platform.dotNet.SerializableCache.DAO
{
    public class TableItem : IndexedItem<byte[]>
    {
        private TableItem()
        { }

        public TableItem(SerializableIndex key, byte[] item, TableType type)
            : base(key, item)
        {
            Type = type;
        }

        public TableType Type { get; set; }
    }
}
