using GARDEZO.Core.Drive.Data;

namespace GARDEZO.Device.NXBase.Drive.Data.Base
{
    /// <summary>
    /// Common property for NXP/VLT parent/children tree
    /// </summary>
    public interface INXMenuElement : IMenuElement
    {
        /// <summary>
        /// Child/parent structure
        /// </summary>
        INXMenu Parent { get; set; }

        /// <summary>
        /// Index of the element
        /// </summary>
        string MenuIndex { get; set; }
    }

    /// <summary>
    /// Menu as a child/parent structure that manages the list of children elements
    /// </summary>
    public interface INXMenu : IMenu, INXMenuElement
    {
        /// <summary>
        /// Add child element to the structure
        /// </summary>
        /// <param name="child">Child</param>
        void AddChild(INXMenuElement child);

        /// <summary>
        /// Change the name of the menu
        /// </summary>
        void ChangeName(string name);
    }

}
