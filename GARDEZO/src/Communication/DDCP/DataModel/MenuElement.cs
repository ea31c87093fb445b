using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel
{
    /// <summary>
    /// Shows how to access the elements in the byte array.
    /// </summary>
    public class MenuElement : DataPointerBase, IMenuElement
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The raw data of the response.</param>
        /// <param name="offset">The offset (where I start).</param>
        /// <param name="isLittleEndian">FC is little endian.</param>
        internal MenuElement(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {

        }

        /// <summary>
        /// Menu entries carry two extra bytes before the id, so a menu entry is 9 bytes and any
        /// other entry is 7. Size depends on Type, so the type byte must be valid before Size or Id
        /// is read.
        /// </summary>
        internal int Size => (byte)(IsMenuType ? 9 : 7);


        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public EntryType Type
        {
            // Byte 0 of the entry is the type. It decides the entry's length, so writing a
            // different type moves where Id is read.
            get { return (EntryType)CustomBitConverter.ToByte(ar, Offset, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset, (byte)value, IsLittleEndian); }
        }

        /// <summary>
        /// Gets or sets the text id.
        /// </summary>
        public ushort TextId
        {
            // Layout from Offset: type (1), text id (2), help text id (2), then menu text id (2,
            // menu types only), then id (2).
            get { return CustomBitConverter.ToUInt16(ar, Offset + 1, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 1, value, IsLittleEndian); }
        }

        /// <summary>
        /// Gets or sets the help text id.
        /// </summary>
        public ushort HelpTextId
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 3, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 3, value, IsLittleEndian); }
        }

        /// <summary>
        /// Gets or sets the menu text id.
        /// </summary>
        public ushort MenuTextId
        {
            // Only meaningful for menu types. For a 7-byte entry these two bytes are the Id field.
            get { return CustomBitConverter.ToUInt16(ar, Offset + 5, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 5, value, IsLittleEndian); }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public ushort Id
        {
            // Id always sits in the last two bytes of the entry: offset 7 for menus (Size 9),
            // offset 5 otherwise (Size 7).
            get { return CustomBitConverter.ToUInt16(ar, Offset + Size - 2, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + Size - 2, value, IsLittleEndian); }
        }

        /// <summary>
        /// Any new menu entry type must be added here as well, or its Size and Id offset will be
        /// two bytes short.
        /// </summary>
        public bool IsMenuType => Type == EntryType.MenuContainingMenus
                                  || Type == EntryType.MenuMyPersonalMenu
                                  || Type == EntryType.MenuContainingParameters
                                  || Type == EntryType.MenuContainsComputedParameters
                                  || Type == EntryType.MenuContainsGraph
                                  || Type == EntryType.MenuContainsLoggings
                                  || Type == EntryType.MenuContainsSpecialSubMenus
                                  || Type == EntryType.MenuLast10Changes
                                  || Type == EntryType.MenuChangesSinceFactoryReset
                                  || Type == EntryType.MenuInputAssignments
                                  || Type == EntryType.MenuLoggings
                                  || Type == EntryType.MenuDynamicParameters
                                  || Type == EntryType.MenuWizard
                                  || Type == EntryType.MenuLoadProfile;
    }
}
