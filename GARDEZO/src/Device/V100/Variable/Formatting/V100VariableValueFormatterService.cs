/*
 * Supplies value formatting for the device. It maps a variable data type to a pair of table
 * references and builds a V100VariableValueFormatter over the cached data tables with them. It
 * also reads conversion pairs from cached tables and text from data element properties. Both
 * GetText and GetFormatter return the element's "Text" property.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Variable.Formatting;

namespace GARDEZO.Device.V100.Variable.Formatting
{
    public class V100VariableValueFormatterService : IExtendedVariableValueFormatterService
    {
        private readonly ICachedDataTableService _cachedDataTableService;
        private readonly IDataElementFactory _dataElementFactory;
        private readonly IReferenceFactory _referenceFactory;

        public V100VariableValueFormatterService(ICachedDataTableService cachedDataTableService, IDataElementFactory dataElementFactory, IReferenceFactory referenceFactory)
        {
            _cachedDataTableService = cachedDataTableService;
            _dataElementFactory = dataElementFactory;
            _referenceFactory = referenceFactory;
        }

        /// <summary>
        /// Data types 12 to 15 are treated as 0x03fe. Types 0x03b6 to 0x03ff (950 to 1023) use 304
        /// and 171 with column 0x0400 minus the type; for example, type 13 becomes 1022, giving
        /// input (304, 1022) and output (171, 440, 2). Other types use 4 for both, with column type
        /// minus 1023; for example, 1100 gives (4, 1100) and (4, 440, 77).
        /// </summary>
        public IVariableValueFormatter GetVariableValueFormatter(ushort dataType)
        {
            if (dataType >= 12 && dataType <= 15)
                dataType = 0x03fe;
            
            short tableInIndex = 4;
            short tableIn = (short)dataType;
            short tableOutIndex = 4;
            short tableOutColumnIndex = (short)(dataType - 1023);
            if (tableIn >= 0x03b6 && tableIn <= 0x03ff)
            {
                tableInIndex = 304;
                tableOutIndex = 171;
                tableOutColumnIndex = (short)(0x0400 - dataType);
            
            }
            return new V100VariableValueFormatter(_cachedDataTableService, _referenceFactory.CreateHmiMtrReference(tableInIndex, tableIn), _referenceFactory.CreateHmiMtrReference(tableOutIndex, 440, tableOutColumnIndex));
        }

        public string GetText(IReference index) => _dataElementFactory.GetPropertyFormattedValue(index, "Text");

        /// <summary>
        /// Returns null when no table is cached for the reference. Otherwise it returns one pair
        /// per table row, numbered from 1 under the same module and table.
        /// </summary>
        public IEnumerable<IConversionPair> GetConversionPairs(IReference index)
        {
            var dataTable = _cachedDataTableService.GetCachedTable(index);
            if (dataTable == null)
                return null;

            short row = 0;
            var list = new List<IConversionPair>();
            foreach (var dataTableRow in dataTable.Rows)
            {
                list.Add(new V100ConversionPair(_referenceFactory.CreateHmiMtrReference(index.Module, index.Table, ++row), _dataElementFactory));
            }

            return list;
        }

        /// <summary>
        /// Returns the same string as GetText.
        /// </summary>
        public string GetFormatter(IReference index) => GetText(index);
    }
}
