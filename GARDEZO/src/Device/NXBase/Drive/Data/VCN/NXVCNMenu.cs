/*
 * A VCN menu node that holds an ordered list of child elements and whose display text can be
 * replaced at runtime. Visibility, the variable lookups and the default text come from the VCN
 * element base, which works from the app-nodes row and the variable table passed in here.
 */
using System.Collections.Generic;

using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Variable.Formatting;

using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Device.NXBase.Drive.Data.Base;
using GARDEZO.Device.NXBase.Variable;

namespace GARDEZO.Device.NXBase.Drive.Data.VCN
{
    public class NXVCNMenu : NXVCNMenuElement, IMenu, INXMenu, INXMenuElement
    {
        private string _name = null;
        public NXVCNMenu(IDataTableRow appNodesTableRow, IDataTable varsTable,
            IVariableValueService variableValueService, IReferenceFactory referenceFactory, bool isLittleEndian)
            : base(appNodesTableRow, varsTable, variableValueService, referenceFactory, isLittleEndian)
        {
            Children = new List<IMenuElement>();
        }
        public void AddChild(INXMenuElement child)
        {
            child.Parent = this;
            // Indexes are one-based under this menu's current MenuIndex: with MenuIndex "3" and
            // three children already present, the new child gets "3.4".
            child.MenuIndex = MenuIndex + "." + (Children.Count + 1).ToString();
            Children.Add(child);
        }
        public void ChangeName(string name)
        {
            _name = name;
        }

        /// <summary>
        /// A name set through ChangeName wins over the app-nodes Text column; before any call, or
        /// after ChangeName(null), the base text is shown.
        /// </summary>
        public override string Text { get { return _name ?? base.Text; } }

        public IList<IMenuElement> Children { get; private set; }

        public override bool IsMenu
        {
            get
            {
                return true;
            }
        }
    }
}
