/*
 * Base class for NX menu elements. Its properties are virtual with private setters, so subclasses
 * supply values by overriding them, and Parent is assigned by a containing menu such as
 * NXOptionMenu.AddChild.
 */
namespace GARDEZO.Device.NXBase.Drive.Data.Base
{
    using Core.Common.Reference;
    using Core.Common.Variable;
    using Core.Drive.Data;

    public abstract class NXMenuElementBase : INXMenuElement
    {
        public virtual IReference Reference { get; private set; }
        public virtual string MenuIndex { get; set; }
        public abstract bool IsMenu { get; }
        public virtual bool IsVisible { get; private set; }
        public virtual string Text { get; private set; }
        public virtual string HelpText { get; private set; }

        public INXMenu Parent { get; set; }
    }
}
