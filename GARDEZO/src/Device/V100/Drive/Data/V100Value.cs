using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Drive.Data;

namespace GARDEZO.Device.V100.Drive.Data
{
    /// <summary>
    /// A read-only menu item, which also makes Default return null for it.
    /// </summary>
    public class V100Value : V100MenuItem
    {
        internal V100Value(IReference indexInParent, IReference index,
            ICachedDataTableService cachedDataTableService,
            IDataElementFactory dataElementFactory, ILogger logger)
            : base(indexInParent, index, cachedDataTableService, dataElementFactory, logger)
        {
            Type = MenuItemType.ReadOnlyParameter;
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
