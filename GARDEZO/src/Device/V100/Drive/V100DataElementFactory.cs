/*
 * Builds V100 menu elements and property values from cached data tables by following
 * module/table/row references. A row names other rows through column triples such as Var_MODULE,
 * Var_TABLE and Var, and the factory walks these Var links for at most ten hops, until it reaches
 * an ending table or an inline constant (module -1). Property lookups collect the property's
 * reference at each hop. GetPropertyValues then decodes constants locally and fetches the rest in
 * one batch from the variable value service. Each created element receives the factory itself, so
 * it can resolve its own properties through it.
 */
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.Device.V100.Variable;
using GARDEZO.DataTable;
using GARDEZO.Device.V100.Drive.Data;

namespace GARDEZO.Device.V100.Drive
{
	public class V100DataElementFactory : IDataElementFactory
	{
		private readonly IDataCacheFactory _dataCacheFactory;
		private readonly ICachedDataTableService _cachedDataTableService;
		private readonly ICachedVariableValueService _cachedVariableValueService;
		private readonly IReferenceFactory _referenceFactory;
		private readonly ILogger _logger;
		/// <summary>
		/// Caps every Var-chain walk at ten steps, so a cycle of references ends with a logged
		/// error instead of looping forever.
		/// </summary>
		private const int MaxLoop = 10;

        public V100DataElementFactory(IDataCacheFactory dataCacheFactory, ICachedDataTableService cachedDataTableService, ICachedVariableValueService cachedVariableValueService, IReferenceFactory referenceFactory, ILogger logger)
        {
            _dataCacheFactory = dataCacheFactory;
            _cachedDataTableService = cachedDataTableService;
            _cachedVariableValueService = cachedVariableValueService;
            _referenceFactory = referenceFactory;
            _logger = logger;
        }
        
        /// <summary>
        /// Row 0, or a reference straight into tables 1, 2, 15 or 25, is built as an element with
        /// no parent reference. Otherwise the row is read and its Var columns give the element,
        /// while the given reference is kept as its place in the parent.
        /// </summary>
        public IMenuElement CreateMenuElement(IReference index)
		{
			if (index.Row == 0)
				return CreateMenuElement(null, index);
			
			switch (index.Table)
			{
				case 1: // fall through
				case 2: // fall through
				case 15: // fall through
				case 25:
					return CreateMenuElement(null, index);
			}

			var table = _cachedDataTableService.GetCachedTable(index);
			// Rows are 1-based, so row N is valid only when the table has at least N rows, and it
			// is read at position N-1.
			if (table == null || 
			    table.Rows.Count < index.Row)
			{
				_logger.WarningWithFormat("Cannot create element from M{0}T{1}R{2}. Table or row not found.", index.Module, index.Table, index.Row);
				return null;
			}
			
			var varIndex = CreateIndex(table.Rows[index.Row - 1], index.Module, "Var");
			return CreateMenuElement(index, varIndex);
		}

		public IList<IConversionPair> GetConversionPairs(IReference index, string propertyName)
		{
			// Unit texts take their conversion pairs from the UnitConvPairTable column; every
			// other property takes them from ConvPairTable.
			var propertyIndex = GetItemPropertyIndex(index, (propertyName == "UnitText") ? "UnitConvPairTable" : "ConvPairTable");

			if (propertyIndex != null)
			{
				return GetConversionPairs(propertyIndex);
			}

			return null;
		}

		private IList<IConversionPair> GetConversionPairs(IMtReference cpIndex)
		{
			var table = _cachedDataTableService.GetCachedTable(cpIndex);
			if (table == null)
				return null;

			// Starts at 0 and is pre-incremented, so a table of three rows yields pairs pointing
			// at rows 1, 2 and 3 of the same module and table.
			var row = (short)0;
			var list = new List<IConversionPair>();
			foreach (var dataRow in table.Rows)
			{
				list.Add(new V100ConversionPair(_referenceFactory.CreateHmiMtrReference(cpIndex.Module, cpIndex.Table, ++row), this));
			}
			return list;
		}

		public string GetPropertyFormattedValue(IReference index, string propertyName)
		{
			var variableValue = GetPropertyVariableValue(index, propertyName);
			return variableValue == null ? null : variableValue.GetFormattedValue(null);
		}

		public ushort GetDataType(IReference index)
		{
			return GetVarType(index);
		}

        /// <summary>
        /// An unknown name throws rather than returning null, so callers must pass one of the
        /// listed names.
        /// </summary>
        public IVariableValue GetPropertyVariableValue(IReference index, string propertyName)
		{
			switch (propertyName)
			{
				case "Text": // Fall through
				case "Help": // Fall through
				case "UnitText":
					return CreateTextPropertyValue(index, propertyName);
				case "Format":
					// Format may be stored as text or as a variable; the text lookup is tried
					// first, and the variable lookup runs only when it yields null.
					return CreateTextPropertyValue(index, propertyName) ?? CreateVarPropertyValue(index, propertyName);
				case "Attributes": // fall through
				case "VisibleLock":
					return CreateInt32OrPropertyValue(index, propertyName);
				case "Min":
					return CreateMinPropertyValue(index);
				case "Max":
					return CreateMaxPropertyValue(index);
				case "Var": // Fall through
				case "UnitCPVar": // Fall through
				case "Value": // Fall through
				case "Initial":
					return CreateVarPropertyValue(index, propertyName);
				case "VarID":
					return CreateUInt32PropertyValue(index, propertyName);
			}

			throw new System.NotImplementedException(string.Format("GetPropertyValue failed. Unknown property: {0}", propertyName));
		}

		private IMenuElement CreateMenuElement(IReference indexInParent, IReference index)
		{
			// Table 0 marks an empty link. Both it and tables the parsing rules won't load give
			// null, and the warning names which check failed.
			if (index.Table == 0 || !ParsingRules.IsLoadableTable(index))
			{
				if (!ParsingRules.IsLoadableTable(index))
				{
					_logger.WarningWithFormat("Cannot create menu element from M{0}T{1}R{2}. Loading table is not allowed.", index.Module, index.Table, index.Row);
				}
				else
				{
					_logger.WarningWithFormat("Cannot create menu element from M{0}T{1}R{2}. Invalid MTR-link.", index.Module, index.Table, index.Row);
				}
				return null;
			}

			// A menu table becomes a root menu when there is no parent reference and a submenu
			// otherwise.
			if (ParsingRules.IsMenuTable(index))
			{
				return indexInParent == null
					? new V100RootMenu(index, _cachedDataTableService, this, _referenceFactory, _logger)
					: new V100Menu(indexInParent, index, _cachedDataTableService, this, _referenceFactory, _logger);
			}

			// Tables 2 and 15 both map to a value element; any other table is logged and yields
			// null.
			switch (index.Table)
			{
				case 2:
					return new V100Value(indexInParent, index, _cachedDataTableService, this, _logger);
				case 1:
					return new V100Parameter(indexInParent, index, _cachedDataTableService, this, _logger);
				case 25:
					return new V100ButtonParameter(indexInParent, index, _cachedDataTableService, this, _logger);
				case 15:
					return new V100Value(indexInParent, index, _cachedDataTableService, this, _logger);
			}

			_logger.WarningWithFormat("Cannot create menuitem element from M{0}T{1}R{2}. Invalid MTR-link.", index.Module, index.Table, index.Row);

			return null;
		}

		/// <summary>
		/// Follows the Var chain to its end. No end gives Nosave, an inline constant is typed Dint,
		/// and a missing table or Type column gives 0, which CreateVarPropertyValue later treats as
		/// Dint.
		/// </summary>
		private ushort GetVarType(IReference index)
		{
		    var varIndex = FindItemVarIndex(index);
		    if (varIndex == null)
		        return (ushort) IecType.Nosave;

		    if (varIndex.Module == -1)
		        return (ushort) IecType.Dint;

		    var table = _cachedDataTableService.GetCachedTable(varIndex);
            return table == null || !table.Columns.Contains("Type")
                ? (ushort)0
		        : ushort.Parse(table.Rows[varIndex.Row - 1]["Type"].ToString());
		}

        /// <summary>
        /// Reads a propertyName_MODULE / propertyName_TABLE / propertyName column triple; module 0
        /// means the same module as the row that holds the link.
        /// </summary>
        private IReference CreateIndex(IDataTableRow tableRow, short parentModule, string propertyName)
		{
            var module = CustomBitConverter.ToInt16(tableRow[propertyName + "_MODULE"]);
            var table = CustomBitConverter.ToInt16(tableRow[propertyName + "_TABLE"]);
            var row = CustomBitConverter.ToInt16(tableRow[propertyName]);
            var index = _referenceFactory.CreateHmiMtrReference(module, table, row);
			// Set parent module if needed
			if (index.Module == 0)
				index.Module = parentModule;

			return index;
		}

        /// <summary>
        /// Tries the property references along the Var chain in order and uses the first one whose
        /// row exists. Constants and row 0 are skipped, but a found row without a Text column ends
        /// the search with null. The text is stored as UTF-8 bytes in a StrChoiceEnum value.
        /// </summary>
        private IVariableValue CreateTextPropertyValue(IReference index, string propertyName)
		{
			var propertyIndexes = FindItemPropertyIndexes(index, propertyName);
			foreach (var propertyIndex in propertyIndexes)
			{
				if (propertyIndex.Module == -1 || propertyIndex.Row == 0)
					continue;

                var table = _cachedDataTableService.GetCachedTable(propertyIndex);
                if (table == null ||
					table.Rows.Count < propertyIndex.Row)
					continue;

			    var tableRow = table.Rows[propertyIndex.Row - 1];

                if (tableRow == null ||
                    !tableRow.Contains("Text"))
			        return null;

                var strBuffer = System.Text.Encoding.UTF8.GetBytes(tableRow["Text"].ToString());
			    return _cachedVariableValueService.CreateVariableValue((ushort) IecType.StrChoiceEnum, strBuffer, 0, strBuffer.Length);
			}

			return null;
		}

        /// <summary>
        /// Gives a parameter-enum value only when the row's Type column equals ParameterEnum. Any
        /// other row gives null, so the caller falls back to a normal variable read. The value is
        /// sized like a Sint and carries the reference.
        /// </summary>
        private IVariableValue CreateParameterValue(IReference index)
		{
			if (index.Module == -1 ||
			    index.Row == 0)
				return null;

            var table = _cachedDataTableService.GetCachedTable(index);
            if (table == null ||
                table.Rows.Count < index.Row)
                return null;

			var tableRow = table.Rows[index.Row - 1];
            if (tableRow == null ||
                !tableRow.Contains("Type") ||
                (ushort)tableRow["Type"] != (ushort)IecType.ParameterEnum)
				return null;

            return _cachedVariableValueService.CreateVariableValue((ushort)IecType.ParameterEnum, null, 0, IecTypeConverter.GetIecSize((ushort)IecType.Sint), null, index);
		}

        /// <summary>
        /// Every Max found along the Var chain is a limit, so the smallest one that parses as a
        /// decimal wins; e.g. Max values 100 then 50 give 50. A value that fails to parse never
        /// replaces the current one, and no values give null.
        /// </summary>
        private IVariableValue CreateMaxPropertyValue(IReference index)
		{
			var varType = GetVarType(index);
            var propertyIndexes = FindItemPropertyIndexes(index, "Max");
            var values = GetPropertyValues(propertyIndexes, varType);
			IVariableValue variableValue = null;
			foreach (var value in values)
			{
				if (variableValue == null)
				{
					variableValue = value;
					continue;
				}

				decimal v1, v2;
				if (decimal.TryParse(value.UnformattedValue.ToString(), out v1) &&
				    decimal.TryParse(variableValue.UnformattedValue.ToString(), out v2) &&
				    v1 < v2)
				{
					variableValue = value;
				}
			}

			return variableValue;
		}

        /// <summary>
        /// Uses only the first value found, the one nearest the starting reference, read as Udint.
        /// </summary>
        private IVariableValue CreateUInt32PropertyValue(IReference index, string propertyName)
		{
            var propertyIndexes = FindItemPropertyIndexes(index, propertyName);
            var values = GetPropertyValues(propertyIndexes, (ushort)IecType.Udint);

			if (values == null || values.Count == 0)
				return null;

			return values[0];
		}

        /// <summary>
        /// ORs together every value found along the chain, so flags set at any level apply; e.g.
        /// 0x01 and 0x04 give 0x05. With no values it still returns a Dint holding 0, never null.
        /// </summary>
        private IVariableValue CreateInt32OrPropertyValue(IReference index, string propertyName)
		{
            var propertyIndexes = FindItemPropertyIndexes(index, propertyName);
            var values = GetPropertyValues(propertyIndexes, (ushort)IecType.Dint);
			
			var uiValue = 0;
			foreach (var value in values)
			{
                uiValue |= CustomBitConverter.ToInt32(value.UnformattedValue);
			}

			var variableValue = _cachedVariableValueService.CreateVariableValue((ushort)IecType.Dint, null, 0, 0);
			variableValue.UnformattedValue = uiValue;
			return variableValue;
		}

        /// <summary>
        /// Mirrors the Max lookup: the largest Min wins, e.g. 0 then 10 give 10, so the narrowest
        /// range applies.
        /// </summary>
        private IVariableValue CreateMinPropertyValue(IReference index)
		{
			var varType = GetVarType(index);
            var propertyIndexes = FindItemPropertyIndexes(index, "Min");
            var values = GetPropertyValues(propertyIndexes, varType);
            IVariableValue variableValue = null;
			foreach (var value in values)
			{
				if (variableValue == null)
				{
					variableValue = value;
					continue;
				}
				
                decimal v1, v2;
				if (decimal.TryParse(value.UnformattedValue.ToString(), out v1) &&
				    decimal.TryParse(variableValue.UnformattedValue.ToString(), out v2) &&
				    v1 > v2)
				{
					variableValue = value;
				}
			}

			return variableValue;
		}

        /// <summary>
        /// Ending tables already hold the value, so only other tables need their property column
        /// resolved first.
        /// </summary>
        private IVariableValue CreateVarPropertyValue(IReference index, string propertyName)
		{
			var propertyIndex = index;
			if (!ParsingRules.IsEndingTable(propertyIndex.Table))
				propertyIndex = GetItemPropertyIndex(propertyIndex, propertyName);

			if (propertyIndex == null)
			{
				_logger.WarningWithFormat("Cannot get property value from M{0}T{1}R{2}. Var-reference not found.", index.Module, index.Table, index.Row);
				return null;
			}

			// Text
			if (ParsingRules.IsTextTable(propertyIndex.Table))
				return CreateTextPropertyValue(propertyIndex, "Text");

			// Parameter
			if (ParsingRules.IsConstantTable(propertyIndex.Table))
			{
				// A constant table whose row isn't a parameter enum falls through to a normal
				// variable read.
				var variableValue = CreateParameterValue(propertyIndex);
				if (variableValue != null)
					return variableValue;
			}

			// Format skips the type lookup, and both it and an unknown type (0) are read as Dint.
			// The type comes from the original reference's Var chain, not from propertyIndex.
			var varType = (ushort)0;
			if (propertyName != "Format")
				varType = GetVarType(index);

			if (varType == 0)
			{
			    varType = (ushort)IecType.Dint;
			}

			var values = GetPropertyValues(new List<IReference> { propertyIndex }, varType);

			return values.Count > 0
				? values[0]
				: null;
		}

        /// <summary>
        /// Inline constants are decoded here, links to table 0 are logged and dropped, and the rest
        /// are read in one batch. Both removals edit the caller's list, and i is stepped back so
        /// the next entry isn't skipped. If the batch read fails, only the constants are returned.
        /// Nulls are removed, and the result itself is never null.
        /// </summary>
        private IList<IVariableValue> GetPropertyValues(IList<IReference> indexes, ushort dataType)
		{
            var list = new List<IVariableValue>();
			for (var i = 0; i < indexes.Count; i++)
			{
				var index = indexes[i];
				
				if (index.Module == -1)
				{
					// GetItemPropertyIndex splits a constant into Row (bytes 0-1) and Table (bytes
					// 2-3); they are packed back in that order with the same flag.
					var value = new byte[4];
				    CustomBitConverter.SetBytes(value, 0, index.Row, true);
				    CustomBitConverter.SetBytes(value, 2, index.Table, true);

					var iecType = dataType;
					// Only four bytes are available, so types wider than four bytes, or types that
					// need formatting, are read as Dint.
					if (IecTypeConverter.IsFormattedType(dataType) ||
					    IecTypeConverter.GetIecSize(dataType) > 4)
					{
						iecType = (ushort)IecType.Dint;
					}

					list.Add(_cachedVariableValueService.CreateVariableValue(iecType, value, 0, 0));
					i--;
					indexes.Remove(index);
				}
				else if (index.Table == 0)
				{
					_logger.WarningWithFormat("Cannot get property value from M{0}T{1}R{2}. Invalid MTR-link.", index.Module, index.Table, index.Row);
					i--;
					indexes.Remove(index);
				}
			}

			if (indexes.Count > 0)
			{
				var temp = _cachedVariableValueService.GetVariableValues(indexes, null, null);
			    if (temp.Ok)
			    {
			        list.AddRange(temp.Value);
			    }
			}

            list.RemoveAll(x=>x == null);

			return list;
		}

	    /// <summary>
	    /// Compares module, table and row values rather than object identity, so two separate
	    /// references to the same row count as equal.
	    /// </summary>
	    private static bool IsInList(IEnumerable<IReference> list, IReference index)
		{
			if (list == null || index == null)
				return false;

			foreach (var listItem in list)
			{
				if (listItem.Module == index.Module &&
				    listItem.Table == index.Table &&
				    listItem.Row == index.Row)
				{
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// Hops through Var links until it meets an inline constant or an ending table, which it
        /// returns. A missing link or row 0 gives null, and so does running out of the ten-hop
        /// limit.
        /// </summary>
        private IReference FindItemVarIndex(IReference index)
		{
			var safetyCount = MaxLoop;
			
			while(safetyCount-- > 0)
			{
				if (index == null)
				{
					return null;
				}
				if (index.Module == -1)
				{
					return index;
				}
				if (index.Row == 0)
				{
					return null;
				}
				if (ParsingRules.IsEndingTable(index.Table))
				{
					return index;
				}

				index = GetItemPropertyIndex(index, "Var");
			}

			_logger.Error("Maxloop count reached finding Var-index.");
			return null;
		}

        /// <summary>
        /// Gathers the property's reference at each hop of the Var chain, nearest first and without
        /// duplicates. The walk stops before stepping into an ending table, a constant or row 0, so
        /// the final value row is never searched for the property.
        /// </summary>
        private IList<IReference> FindItemPropertyIndexes(IReference index, string propertyName)
		{
			var list = new List<IReference>();
			var safetyCount = MaxLoop;
			
			while(safetyCount-- > 0)
			{
				var temporary = GetItemPropertyIndex(index, propertyName);
				if (temporary != null && !IsInList(list, temporary))
					list.Add(temporary);

				var nextIndex = GetItemPropertyIndex(index, "Var");
				if (nextIndex == null ||
				    nextIndex.Module == -1 ||
				    nextIndex.Row == 0 ||
					ParsingRules.IsEndingTable(nextIndex.Table))
				{
					break;
				}
				
				index = nextIndex;
			}

			// safetyCount drops below zero only when the loop ran out instead of breaking, so only
			// that case is logged.
			if (safetyCount < 0)
			{
				_logger.Error("Maxloop count reached finding property indexes.");
			}
			
			return list;
		}

        /// <summary>
        /// With all three columns the entry is a full link; with only _MODULE and _TABLE the row is
        /// 0. With only the value and _TABLE, or only the value, it is an inline constant marked by
        /// module -1. In the link cases, module 0 together with table 0 means no link, and module 0
        /// alone means the current module.
        /// </summary>
        private IReference GetItemPropertyIndex(IReference index, string propertyName)
		{
			if (propertyName.Equals("Text") ||
				propertyName.Equals("UnitText") ||
				propertyName.Equals("Format"))
			{
				// A text-like property asked of a text table refers to that row itself.
				if (ParsingRules.IsTextTable(index.Table))
				{
					return index;
				}
			}

            var table = _cachedDataTableService.GetCachedTable(index);
            if (table == null || 
				table.Rows.Count < index.Row || 
			    index.Row == 0)
			    return null;

		    var tableRow = table.Rows[index.Row - 1];
            
            short dataModule, dataTable, dataRow;
            if (tableRow.Contains(propertyName + "_MODULE") &&
                     tableRow.Contains(propertyName + "_TABLE") &&
                        tableRow.Contains(propertyName))
		    {
                dataModule = CustomBitConverter.ToInt16(tableRow[propertyName + "_MODULE"]);
                dataTable = CustomBitConverter.ToInt16(tableRow[propertyName + "_TABLE"]);
                dataRow = CustomBitConverter.ToInt16(tableRow[propertyName]);

				if (dataModule == 0 && dataTable == 0)
					return null;

			    if (dataModule == 0)
			        dataModule = index.Module;
		    }
            else if (tableRow.Contains(propertyName + "_MODULE") &&
                        tableRow.Contains(propertyName + "_TABLE"))
			{
			    dataModule = CustomBitConverter.ToInt16(tableRow[propertyName + "_MODULE"]);
			    dataTable = CustomBitConverter.ToInt16(tableRow[propertyName + "_TABLE"]);
                dataRow = 0;

				if (dataModule == 0 && dataTable == 0)
					return null;

				if (dataModule == 0)
					dataModule = index.Module;
			}
			// If the value is just a constant.
            else if (tableRow.Contains(propertyName) && tableRow.Contains(propertyName + "_TABLE"))
		    {
		        dataModule = -1;
		        dataTable = CustomBitConverter.ToInt16(tableRow[propertyName + "_TABLE"]);
		        dataRow = CustomBitConverter.ToInt16(tableRow[propertyName]);
            }
            else if (tableRow.Contains(propertyName))
		    {
		        // A lone 32-bit value is split into two 16-bit halves: bytes 0-1 go to the row and
		        // bytes 2-3 to the table, and GetPropertyValues reassembles them.
		        dataModule = -1;
		        // Reverse order
                var varIndex = CustomBitConverter.GetBytes(CustomBitConverter.ToInt32(tableRow[propertyName]), true);
                dataRow = CustomBitConverter.ToInt16(varIndex, 0, true);
                dataTable = CustomBitConverter.ToInt16(varIndex, 2, true);
			}
		    else
		    {
				return null;
			}

			return _referenceFactory.CreateHmiMtrReference(dataModule, dataTable, dataRow);
		}
    }
}
