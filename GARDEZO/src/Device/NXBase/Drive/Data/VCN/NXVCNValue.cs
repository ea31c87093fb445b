/*
 * A VCN menu item that reports MenuItemType.ReadOnlyParameter. It differs from NXVCNParameter only
 * in that type and in receiving the value table as its item table; all lookups, caching and
 * formatting come from NXVCNMenuItem.
 */
using System;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Variable;
using GARDEZO.Device.NXBase.Drive.Data.Base;

namespace GARDEZO.Device.NXBase.Drive.Data.VCN
{
    public class NXVCNValue : NXVCNMenuItem
    {
        public NXVCNValue(IDataTableRow appNodesRow, IDataTable valueTable, IDataTable varsTable, IDataTable convPairsTable,
            IDataTable fwTextsTable, IDataTable appTextsTable,
            IVariableValueService variableValueService, IReferenceFactory referenceFactory, bool isLittleEndian) 
            : base(appNodesRow, valueTable, varsTable, convPairsTable, fwTextsTable, appTextsTable, variableValueService, referenceFactory, isLittleEndian)
        {

        }

        public override MenuItemType Type
        {
            get 
            {
                return MenuItemType.ReadOnlyParameter;
            }
        }
    }
}
