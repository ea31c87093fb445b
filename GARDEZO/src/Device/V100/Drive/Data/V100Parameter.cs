using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Drive.Data;

namespace GARDEZO.Device.V100.Drive.Data
{
    /// <summary>
    /// A writable menu item; the type set here can be replaced by a derived constructor.
    /// </summary>
    public class V100Parameter : V100MenuItem
    {
        internal V100Parameter(
            IReference indexInParent,
            IReference index,
            ICachedDataTableService cachedDataTableService,
            IDataElementFactory dataElementFactory, ILogger logger)
            : base(indexInParent, index, cachedDataTableService, dataElementFactory, logger)
        {
            Type = MenuItemType.Parameter;
        }

        /// <summary>
        /// Indicates whether the data element is a menu. This property is always false for a menu item.
        /// </summary>
        public override bool IsMenu
        {
            get
            {
                return false;
            }
        }
    }
}
