/*
 * A VCN menu item that reports MenuItemType.Parameter. It passes the parameter table to
 * NXVCNMenuItem as its item table and adds nothing else, so every lookup, cached value, reference
 * and formatting rule comes from that base.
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
    public class NXVCNParameter : NXVCNMenuItem
    {
        public NXVCNParameter(IDataTableRow appNodesRow, IDataTable parameterTable, IDataTable varsTable, IDataTable convPairsTable,
            IDataTable fwTextsTable, IDataTable appTextsTable,
            IVariableValueService variableValueService, IReferenceFactory referenceFactory, bool isLittleEndian) 
            : base(appNodesRow, parameterTable, varsTable, convPairsTable, fwTextsTable, appTextsTable, variableValueService, referenceFactory, isLittleEndian)
        {

        }

        public override MenuItemType Type
        {
            get 
            {
                return MenuItemType.Parameter;
            }
        }
    }
}
