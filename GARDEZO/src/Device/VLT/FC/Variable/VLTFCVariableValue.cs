using System;

using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Platform.Data.Collection;

namespace GARDEZO.Device.VLT.FC.Variable
{
    /// <summary>
    /// Always at least one value. If the value is of an array type, multiple values may be contained.
    /// If value does not exist in the device, e.g. array type has 0 indexes, <see cref="Count"/> shall
    /// be 0 and item(s) cannot be accessed. Attributes and name are optional.
    /// </summary>
    public class VLTFCVariableValue : IVariableValue, ICollection<IVariableValue>
    {
        /// <summary>
        /// Count starts at 0, meaning no value exists until a caller sets it.
        /// </summary>
        public VLTFCVariableValue()
        {
            Count = 0;
            DefaultFormatter = null;
            Name = null;
        }
        
        /// <summary>
        /// Indexed and named access always throw, so items cannot be read through the collection
        /// interface.
        /// </summary>
        IVariableValue ICollection<IVariableValue>.this[int index] => throw new NotSupportedException();

        IVariableValue ICollection<IVariableValue>.this[string name] => throw new NotSupportedException();


        // Implementation of IVariableValue -------------------------------------------------------------------

        /// <inheritdoc/>
        public int Count { get; set; }

        /// <inheritdoc/>
        public bool Contains(string name)
        {
            // Always false, since this value holds no named items.
            return false;
        }

        /// <inheritdoc/>
        public ushort DataType { get; set; }

        /// <inheritdoc/>
        public string GetFormattedValue(string formatter = null)
        {
            // The formatter argument is ignored; the string value is returned as set.
            return ValueAsString;
        }

        /// <inheritdoc/>
        public string DefaultFormatter { get; }

        /// <inheritdoc/>
        public object UnformattedValue { get; set; }

        /// <inheritdoc/>
        public string ValueAsString { get; set; }

        /// <inheritdoc/>
        public double ValueAsDouble { get; set; }

        /// <inheritdoc/>
        public byte[] ValueAsBinary { get; set; }

        /// <inheritdoc/>
        public DateTime? ValueAsDateTime { get; set; }

        /// <inheritdoc/>
        public TimeSpan? ValueAsTimeSpan { get; set; }

        /// <inheritdoc/>
        public VariableAttributes Attributes { get; }

        /// <inheritdoc/>
        public string Name { get; }
    }
}
