/*
 * Holds a column's name, type code and byte size, fixed at construction and exposed read-only.
 */
namespace GARDEZO.Device.V100.DataTable
{
    public class V100DataTableColumn
    {
        private readonly string _name;
        private readonly int _type;
        private readonly int _size;
        
        public V100DataTableColumn(string name, int type, int size)
        {
            _name = name;
            _type = type;
            _size = size;
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public int DataType
        {
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// Size is the column's byte width, which the loaders add up to get row length and column
        /// offsets.
        /// </summary>
        public int Size
        {
            get
            {
                return _size;
            }
        }
    }
}
