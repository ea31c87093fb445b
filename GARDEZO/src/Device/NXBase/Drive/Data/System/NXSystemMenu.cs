/*
 * A menu node backed by one system data table row. It keeps an ordered child list, and AddChild
 * links each child back to this node and gives it a dotted index under this node's own index.
 */
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Variable;
using GARDEZO.Device.NXBase.Drive.Data.Base;
using System.Collections.Generic;

namespace GARDEZO.Device.NXBase.Drive.Data.System
{
    public class NXSystemMenu : NXSystemMenuElement, INXMenu
    {
        public NXSystemMenu(IDataTableRow systemTableRow): base(systemTableRow)
        {
            Children = new List<IMenuElement>();
        }
        public void AddChild(INXMenuElement child)
        {
            child.Parent = this;
            // Child indexes are one-based and read MenuIndex at add time, so this menu's index
            // must be set before children are added: with MenuIndex "2" and two children already
            // present, the new child gets "2.3".
            child.MenuIndex = MenuIndex + "." + (Children.Count + 1).ToString();
            Children.Add(child);
        }
        public void ChangeName(string name)
        {
        }
        public IList<IMenuElement> Children { get; private set; }
        public override bool IsMenu { get { return true; } }
    }
}
