/*
 * A menu with no parent: it differs from V100Menu only in passing null as the index-in-parent
 * reference, so the element is identified by its own reference alone.
 */
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Drive.Data;

namespace GARDEZO.Device.V100.Drive.Data
{
    public class V100RootMenu : V100Menu
    {
        /// <summary>
        /// Creates a new root menu object.
        /// </summary>
        internal V100RootMenu(
            IReference index,
            ICachedDataTableService cachedDataTableService,
            IDataElementFactory dataElementFactory,
            IReferenceFactory referenceFactory, ILogger logger)
            : base(null, index, cachedDataTableService, dataElementFactory, referenceFactory, logger)
        {
        }
    }
}
