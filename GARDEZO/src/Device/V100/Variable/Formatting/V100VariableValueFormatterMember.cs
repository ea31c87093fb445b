/*
 * Exposes one description row as a formatter member: each property reads its column on every
 * access, converting numeric columns to short, and Offset is a byte offset from the start of the
 * parent value.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Platform.Data.Collection;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Variable.Formatting;

namespace GARDEZO.Device.V100.Variable.Formatting
{
    public class V100VariableValueFormatterMember : IVariableValueFormatterMember
    {
        readonly IDataTableRow _descriptionRow;

        internal V100VariableValueFormatterMember(IDataTableRow descriptionRow)
        {
            _descriptionRow = descriptionRow;
        }

        public short Offset => CustomBitConverter.ToInt16(_descriptionRow["Offset"]);

        public short DataType => CustomBitConverter.ToInt16(_descriptionRow["Type"]);

        public short TableSize => CustomBitConverter.ToInt16(_descriptionRow["TableSize"]);

        public string MemberName => _descriptionRow["MemberName"].ToString();
    }
}
