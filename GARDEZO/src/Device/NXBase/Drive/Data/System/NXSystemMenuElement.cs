/*
 * Base for system menu nodes. It wraps one system table row, takes its display text from that
 * row's NAME column, always reports itself visible, and stores whatever dotted menu index the
 * parent menu assigns.
 */
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Variable;
using GARDEZO.Device.NXBase.Drive.Data.Base;

namespace GARDEZO.Device.NXBase.Drive.Data.System
{
    public abstract class NXSystemMenuElement : NXMenuElementBase
    {
        private readonly IDataTableRow _systemTableRow;
        private string _menuIndex;

        public NXSystemMenuElement(IDataTableRow systemTableRow)
        {
            _systemTableRow = systemTableRow;
        }
        public override string MenuIndex { get { return _menuIndex; } set { _menuIndex = value; } }

        public override bool IsVisible { get { return true; } }

        public override string Text { get { return $"{_systemTableRow["NAME"]}"; } }
    }
}
