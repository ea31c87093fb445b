/*
 * The common base of V100 menus and menu items: it provides visibility, text and help text, each
 * read on every access through the data element factory. These properties use MtrIndexInParent
 * when it is set and the element's own Reference otherwise. Subclasses supply IsMenu.
 */
using System;
using GARDEZO.Common.Utils;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Device.Base.Drive;

namespace GARDEZO.Device.V100.Drive.Data
{
    public abstract class V100MenuElementBase : MenuElementBase, IMenuElement
    {
        public abstract bool IsMenu { get; }

        protected internal V100MenuElementBase(
            IReference indexInParent,
            IReference index,
            ICachedDataTableService cachedDataTableService,
            IDataElementFactory dataElementFactory, ILogger logger)
            : base( indexInParent, index, cachedDataTableService, dataElementFactory, logger)
        {
        }

        /// <summary>
        /// Indicates whether the element is visible to user.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                // The same reference choice as Text and HelpText. With neither reference set, the
                // element counts as visible.
                var reference = this.MtrIndexInParent ?? this.Reference;

                if (reference == null)
                    return true;

                // A missing property yields a null UnformattedValue, and Convert.ToInt32(null) is
                // 0, so a missing attributes value and a missing lock both lead to visible.
                int attributes = Convert.ToInt32(this.DataElementFactory.GetPropertyVariableValue(reference, "Attributes")?.UnformattedValue);
                int visibleLock = Convert.ToInt32(this.DataElementFactory.GetPropertyVariableValue(reference, "VisibleLock")?.UnformattedValue);

                // Bit 8192 forces visible whatever bit 1 and the lock say. Otherwise bit 1 hides
                // the element; otherwise it is visible only when VisibleLock is 0. For example,
                // attributes 8193 gives visible, 1 gives hidden, and 0 with a lock of 3 gives
                // hidden.
                if ((attributes & 8192) != 0)
                    return true;

                if ((attributes & 1) != 0)
                    return false;

                return visibleLock == 0;
            }
        }

        /// <summary>
        /// Gets the item's descriptive text, e.g. Output Frequency.
        /// </summary>
        public string Text
        {
            get
            {
                // Text is read from the parent's row when MtrIndexInParent is set, and from the
                // element's own reference otherwise.
                return this.DataElementFactory.GetPropertyFormattedValue(this.MtrIndexInParent ?? this.Reference, "Text");
            }
        }

        /// <summary>
        /// Gets the item's help text, e.g. Output freq.
        /// </summary>
        public string HelpText
        {
            get
            {
                return this.DataElementFactory.GetPropertyFormattedValue(this.MtrIndexInParent ?? this.Reference, "Help");
            }
        }

        string IMenuElement.MenuIndex
        {
            get
            {
                return this.MenuIndex;
            }
        }

        IReference IDataElement.Reference
        {
            get
            {
                return this.Reference;
            }
        }
    }
}
