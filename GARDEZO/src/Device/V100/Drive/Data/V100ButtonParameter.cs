/*
 * A parameter menu item that differs from V100Parameter only in its Type: the base constructor
 * sets Parameter first, and this constructor then overwrites it with ButtonParameter.
 */
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Drive.Data;

namespace GARDEZO.Device.V100.Drive.Data
{
    public class V100ButtonParameter : V100Parameter
    {
        internal V100ButtonParameter(
            IReference indexInParent,
            IReference index,
            ICachedDataTableService cachedDataTableService,
            IDataElementFactory dataElementFactory, ILogger logger)
            : base(indexInParent, index, cachedDataTableService, dataElementFactory, logger)
        {
            Type = MenuItemType.ButtonParameter;
        }
    }
}
