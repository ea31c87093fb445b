using System;
using System.Linq;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.Device.NXBase.Drive.Data.Base;
using GARDEZO.Device.NXBase.Variable;
using GARDEZO.Core.Common.Return;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Device.NXBase.Drive.Data.VCN
{
    /// <summary>
    /// Base for nodes built from an application-nodes table row, resolving their variable rows and
    /// rule values from the vars table.
    /// </summary>
    public abstract class NXVCNMenuElement : NXMenuElementBase
    {
        protected readonly IDataTableRow AppNodesTableRow;
        protected readonly IVariableValueService VariableValueService;
        protected readonly IReferenceFactory ReferenceFactory;
        protected readonly bool IsLittleEndian;

        private readonly IDataTable _varsTable;
        private ushort _dataType = 0;
        private IDataTableRow _varRow;
        private string _menuIndex;

        protected NXVCNMenuElement(IDataTableRow appNodesTableRow, IDataTable varsTable,
            IVariableValueService variableValueService, IReferenceFactory referenceFactory, bool isLittleEndian)
        {
            AppNodesTableRow = appNodesTableRow;
            _varsTable = varsTable;
            VariableValueService = variableValueService;
            ReferenceFactory = referenceFactory;
            IsLittleEndian = isLittleEndian;
        }
        public override string MenuIndex { get { return _menuIndex; } set { _menuIndex = value; } }

        /// <summary>
        /// A node is hidden when any ancestor is hidden or when its Conceal value is non-zero; the
        /// root and nodes without a Conceal entry are visible. The check reads live values on every
        /// call.
        /// </summary>
        public override bool IsVisible
        {
            get
            {
                if (Parent == null)
                    return true;

                if (!Parent.IsVisible)
                    return false;

                IVariableValue conceal = GetVariableValue("Conceal", "ConcealInstance", AppNodesTableRow);
                if (conceal == null)
                    return true;

                return conceal.ValueAsDouble == 0;
            }
        }

        public override string Text { get { return $"{AppNodesTableRow["Text"]}"; } }
        /// <summary>
        /// Cached after the first lookup; a type number of 0 is not cached and is looked up again
        /// each time.
        /// </summary>
        public ushort DataType
        {
            get
            {
                if (_dataType != 0)
                    return _dataType;
                return _dataType = IecTypeConverter.GetDataTypeNumber(VarTableRow["Type"]?.ToString());
            }
        }
        /// <summary>
        /// Returns null when the row has no such column or its value is empty. Without an instance
        /// the column holds a literal number encoded with this element's own type, e.g. Min "10"
        /// yields a constant 10. With an instance the column names another variable whose live
        /// value is read from the drive. A failed read also gives null.
        /// </summary>
        protected IVariableValue GetVariableValue(string name, string instance, IDataTableRow tableRow)
        {
            // no variable defined in appNodeTableRow or name of variable is empty
            if (tableRow == null || !tableRow.Contains(name))
                return null;

            string varname = tableRow[name]?.ToString();
            // something is wrong with export file, no variable name defined.
            if (string.IsNullOrEmpty(varname))
                return null;

            // NOTE MAGIC: Variable value in that case is static.
            if (instance == null || !tableRow.Contains(instance) || string.IsNullOrEmpty(tableRow[instance]?.ToString()))
            {
                // uses the same type than the actual variable.
                byte[] data = IecTypeConverter.GetBinaryValue(Convert.ToInt64(varname), this.DataType, IsLittleEndian);
                // Convert.ToInt64 throws if the literal column is not an integer.
                return new NXVariableValue(this.DataType, IsLittleEndian, data);
            }

            // NOTE MAGIC: Variable value refers to another variable that need to be read from NCDrive during runtime.
            // Need to find wanted variable row. First, try the instance if defined and then without instance if previous is empty
            IDataTableRow valueVarRow = FindVarTableRow(varname, (string)tableRow[instance]);
            if (valueVarRow == null)
                return null;

            // -- Instance defined, read target variable value.
            // first the index of current variable
            short index = Convert.ToInt16(valueVarRow["VarIndex"]);
            // then identifier of the target variable that contains wanted value.
            IReference reference = ReferenceFactory.CreateHmiIndexReference(index, false);
            ushort dataType = IecTypeConverter.GetDataTypeNumber(valueVarRow["Type"]?.ToString());
            IServiceReturn<IVariableValue> ret = VariableValueService.GetVariableValue(reference, dataType);
            if (!ret.Ok)
                return null;
            return ret.Value;
        }

        /// <summary>
        /// Finds wanted VCN variable row from the variable dictionary file by its name and instance.
        /// If user wants to have this variable without instance, then instance is an empty string.
        /// </summary>
        /// <param name="name">name of the Variable</param>
        /// <param name="instance">name of the instance of the Variable</param>
        /// <returns>found table row that matches given variable name / instance. otherwise null</returns>
        protected IDataTableRow FindVarTableRow(string name, string instance)
        {
            // try to find variable value with its name and specific instance.
            var rows = _varsTable.Rows.Select("Var", name, SelectQuery.Equals).
                Select("Instance", instance, SelectQuery.Equals);
            if (rows.Count == 0)
            {
                // try to find variable value without instance, if previous not found
                rows = _varsTable.Rows.Select("Var", name, SelectQuery.Equals);
            }

            if (rows.Count > 0)
                return rows[0];
            return null;
        }

        /// <summary>
        /// Only a found row is cached; a missing row is searched again on every access.
        /// </summary>
        protected IDataTableRow VarTableRow
        {
            get
            {
                if (_varRow != null)
                    return _varRow;
                return _varRow = FindVarTableRow(AppNodesTableRow["Var"]?.ToString(), AppNodesTableRow["VarInstance"]?.ToString());
            }
        }
    }
}
