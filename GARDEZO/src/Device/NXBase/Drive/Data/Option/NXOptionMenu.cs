/*
 * Option-board menu node that holds its child elements in a list, created empty by the
 * constructor.
 */
namespace GARDEZO.Device.NXBase.Drive.Data.Option
{
    using Base;
    using Core.Drive.Data;
    using Core.Platform.Data.Collection;
    using Core.Platform.Data.DataTable;
    using Core.DataTable;
    using global::System.Collections.Generic;

    public class NXOptionMenu : NXOptionMenuElement, INXMenu
    {
        public NXOptionMenu(string optionId, IDataTableRow optionTableRow, IDataSet options, IDataTable firmwareTexts, string index)
            : base(optionId, optionTableRow, options, firmwareTexts, index)
        {
            Children = new List<IMenuElement>();
        }

        /// <summary>
        /// Sets the child's Parent to this menu before appending it. Adding the same child twice
        /// makes it appear twice in Children.
        /// </summary>
        public void AddChild(INXMenuElement child)
        {
            child.Parent = this;
            Children.Add(child);
        }

        public void ChangeName(string name)
        {

        }

        public IList<IMenuElement> Children { get; private set; }
        public override bool IsMenu => true;
    }
}
