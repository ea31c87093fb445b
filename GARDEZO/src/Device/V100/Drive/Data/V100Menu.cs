/*
 * A menu element whose children come from the rows of its own table: row i becomes the factory
 * element at the same module and table with row i, numbered with a dotted menu index that extends
 * this menu's own. The list is built on the first read of Children and kept from then on, even
 * when it is empty because the menu is hidden or its table is missing. IsMenu is always true.
 */
using System.Collections.Generic;
using GARDEZO.Common.Utils;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Device.Base.Drive;

namespace GARDEZO.Device.V100.Drive.Data
{
    public class V100Menu : V100MenuElementBase, IMenu
    {
        /// <summary>
        /// This field is null until Children is first read. After that it is never rebuilt, so
        /// later table changes do not show up in it.
        /// </summary>
        private List<IMenuElement> _children;

        private readonly IReferenceFactory _referenceFactory;

        internal V100Menu(IReference indexInParent, IReference index, ICachedDataTableService cachedDataTableService, IDataElementFactory dataElementFactory, IReferenceFactory referenceFactory, ILogger logger)
            : base(indexInParent, index, cachedDataTableService, dataElementFactory, logger)
        {
            _referenceFactory = referenceFactory;

            Logger.DebugWithFormat("V100 menu {2} created with M{0}T{1}.", index.Module, index.Table, MenuIndex);
        }

        /// <summary>
        /// Gets a list of sub-menus and items that belong to this menu.
        /// </summary>
        public IList<IMenuElement> Children
        {
            get
            {
                // Return already built list.
                if (_children != null)
                {
                    return _children;
                }

                List<IMenuElement> children = new List<IMenuElement>();

                // A hidden menu gets an empty list and a warning, never null.
                if (IsVisible)
                {
                    if (ElementTable != null)
                    {
                        for (short i = 1; i <= ElementTable.Rows.Count; i++)
                        {
                            // For example, MenuIndex "2.1" with row 3 gives "2.1.3", and a null
                            // MenuIndex with row 3 gives "3".
                            string index = MenuIndex == null ? string.Format("{0}", i) : string.Format("{0}.{1}", MenuIndex, i);

                            // A row for which the factory returns null is left out, but numbering
                            // still follows i, so the index strings can have gaps, such as "1",
                            // "3".
                            IMenuElement element = DataElementFactory.CreateMenuElement(_referenceFactory.CreateHmiMtrReference(Reference.Module, Reference.Table, i));

                            if (element != null)
                            {
                                ((V100MenuElementBase)element).MenuIndex = index;
                                children.Add(element);
                            }
                        }
                    }
                    else
                    {
                        Logger.WarningWithFormat("{1} menu {0} children not created, because table is not found.", Text, MenuIndex);
                    }
                }
                else
                {
                    Logger.WarningWithFormat("{1} menu {0} children not created, because table is empty or hidden.", Text, MenuIndex);
                }

                // Store and return menu items.
                _children = children;
                return _children;
            }
        }
        
        /// <summary>
        /// Indicates whether the data element is a menu. This property is always true for a menu.
        /// </summary>
        public override bool IsMenu
        {
            get
            {
                return true;
            }
        }

        string IMenuElement.MenuIndex
        {
            get
            {
                return MenuIndex;
            }
        }

        IReference IDataElement.Reference
        {
            get
            {
                return Reference;
            }
        }
    }
}
