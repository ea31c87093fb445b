using System.Collections.Generic;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Core.Variable
{
    public interface IVariableValueService
    {
        /// <summary>
        /// All arguments after dataType are optional. When data is null, only the type is given.
        /// </summary>
        IVariableValue CreateVariableValue(ushort dataType,
            byte[] data = null, int offset = 0, int size = 0, string formatter = null,
            IReference reference = null);

        /// <summary>
        /// Get a single variables value.
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="dataType">If 0 then this is ignored.
        /// variable object has some variables which can be requested with any data type, for those using dataType=0 will work correctly.
        /// Variables which have correct (defined in XML file) type, use dataType=0 </param>
        /// <param name="formatter"></param>
        /// <returns></returns>
        IServiceReturn<IVariableValue> GetVariableValue(IReference reference, ushort dataType = 0, string formatter = null);

        /// <summary>
        /// Get more than one variable's values from one variable.
        /// </summary>
        /// <param name="references"></param>
        /// <param name="dataTypes">If this is null then data types from XML files are used. </param>
        /// <param name="formatters"></param>
        /// <returns></returns>
        IServiceReturn<IList<IVariableValue>> GetVariableValues(IList<IReference> references,
            IList<ushort> dataTypes = null, IList<string> formatters = null);

        /// <summary>
        /// Writes through the same reference kinds that the read methods accept.
        /// </summary>
        IServiceReturn SetVariableValue(IReference reference, IVariableValue value);

        /// <summary>
        /// Find proper variable's reference
        /// </summary>
        /// <param name="criteria">Criteria for finding.</param>
        /// <returns>proper servicereturn</returns>
        IServiceReturn<IReference> FindVariableReference(IMtnReference criteria);

        /// <summary>
        /// Find proper variable references
        /// </summary>
        /// <param name="criteria">Criteria for finding.</param>
        /// <returns>proper servicereturn</returns>
        IServiceReturn<IList<IReference>> FindVariableReferences(IList<IMtnReference> criteria);
    }
}
