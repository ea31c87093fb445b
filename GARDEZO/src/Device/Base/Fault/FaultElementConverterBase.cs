/*
 * Provides a fault element whose name and value are fixed at construction and which presents
 * itself as an empty collection. Count is 0, Contains answers false for every name, and both
 * indexers throw NotImplementedException unless a subclass overrides them.
 */
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Platform.Data.Collection;

namespace GARDEZO.Device.Base.Fault
{
    public abstract class FaultElementConverterBase : IFaultElement, ICollection<IFaultElement>
    {
        private readonly string _name;
        private readonly string _value;

        /// <summary>
        /// Both arguments default to null, so Name and Value return null when a subclass passes
        /// nothing.
        /// </summary>
        protected FaultElementConverterBase(string name = null, string value = null)
        {
            _name = name;
            _value = value;
        }

        #region ICollection<GARDEZO.Core.Common.Fault.IFaultElement>

        /// <summary>
        /// Lookup by position throws here, even though Count reports no children.
        /// </summary>
        public virtual IFaultElement this[int index]
        {
            get { throw new System.NotImplementedException(); }
        }

        public virtual IFaultElement this[string name]
        {
            get { throw new System.NotImplementedException(); }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual bool Contains(string name)
        {
            return false;
        }

        #endregion

        #region IFaultElement

        public virtual string Name
        {
            get { return _name; }
        }

        public virtual string Value
        {
            get { return _value; }
        }

        #endregion
    }
}
