using GARDEZO.API.Common.Mapping;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Variable;
using System;
using System.Collections.Generic;
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.API.V0
{
    /// <summary>
    /// Version 0 variable access; reads are cast to IVariableValueService, while writes and lookups
    /// use the cached service directly.
    /// </summary>
    public class VariableService : MappableBase<ICachedVariableValueService>
    {
        public VariableService(ICachedVariableValueService original) : base(original) { }
        /// <summary>
        /// Creates an native copy of a variable.
        /// </summary>
        /// <param name="dataType">Variable data type</param>
        /// <param name="data">If not null, variable is filled with the content of the data</param>
        /// <param name="offset">Beginning of the data in data. Used only if data is not null</param>
        /// <param name="size">Size of the variable in bytes. Fixed for all fixed size real values.</param>
        /// <param name="formatter">String containing post processing formatters.</param>
        /// <param name="reference">The MtnReference of the variable.</param>
        /// <returns></returns>
        public IVariableValue CreateVariableValue(ushort dataType, byte[] data = null, int offset = 0, int size = 0, string formatter = null, IReference reference = null)
            => OriginalObject.CreateVariableValue(dataType, data, offset, size, formatter, reference);

        /// <summary>
        /// Reads variable content from the device
        /// </summary>
        /// <param name="reference">The reference</param>
        /// <param name="dataType">Data type</param>
        /// <param name="formatter">Formatter string</param>
        /// <returns></returns>
        public IServiceReturn<IVariableValue> GetVariableValue(IReference reference, ushort dataType = 0, string formatter = null)
            => OriginalObject.GetVariableValue(reference, dataType, formatter);

        /// <summary>
        /// Reads variable content from the device
        /// </summary>
        /// <param name="references">The reference</param>
        /// <param name="dataTypes">Data type</param>
        /// <param name="formatters">Formatter string</param>
        /// <returns></returns>
        public IServiceReturn<IList<IVariableValue>> GetVariableValues(IList<IReference> references, IList<ushort> dataTypes = null, IList<string> formatters = null)
            => OriginalObject.GetVariableValues(references, dataTypes, formatters);

        /// <summary>
        /// Writes go through the cached service, unlike the reads above, which are cast to
        /// IVariableValueService.
        /// </summary>
        public IServiceReturn SetVariableValue(IReference reference, IVariableValue value)
            => OriginalObject.SetVariableValue(reference, value);

        /// <summary>
        /// Search variable by string description
        /// </summary>
        /// <remarks>
        /// Please refer to class MtnReference for complete functionality
        /// </remarks>
        /// <returns></returns>
        public IServiceReturn<IReference> FindVariableReference(IMtnReference criteria)
            => OriginalObject.FindVariableReference(criteria);
    }
}
