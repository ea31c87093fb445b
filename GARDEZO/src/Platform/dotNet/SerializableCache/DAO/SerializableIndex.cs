/*
 * Three short values that make up a cache key in serialized form. For tables the permanent cache
 * stores module, table and language, and for variables module, table and row.
 */
namespace GARDEZO.Platform.dotNet.SerializableCache.DAO
{
    public class SerializableIndex
    {
        private SerializableIndex()
        {
            
        }

        public SerializableIndex(short value1, short value2, short value3)
        {
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
        }

        public short Value1 { get; set; }

        public short Value2 { get; set; }

        public short Value3 { get; set; }
    }
}
