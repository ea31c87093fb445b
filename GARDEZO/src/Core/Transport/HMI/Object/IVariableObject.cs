/*
 * Reads and writes variable values by id, by index or in a given slot, one or several at a time.
 * Results are bools, and writes also return byte statuses.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface IVariableObject
    {
        /// <summary>
        /// numberOfVariables defaults to 1 and dataType to 0, so GetValuesById(5, out v) asks for
        /// one value of id 5.
        /// </summary>
        bool GetValuesById(short id, out IList<IVariableValue> values, short numberOfVariables = 1, ushort dataType = 0,
            string formatter = null);
        bool GetValuesByIds(IList<short> ids, out IList<IVariableValue> values,
            IList<ushort> dataTypes = null, IList<string> formatters=null);

        bool GetValuesByIndex(short index, out IList<IVariableValue> values, short numberOfVariables = 1, ushort dataType = 0,
            string formatter = null);
        bool GetValuesByIndexes(IList<short> indexes, out IList<IVariableValue> values,
            IList<ushort> dataTypes = null, IList<string> formatters=null);

        bool GetValueFromSlot(short index, byte slot, out IVariableValue value, ushort dataType = 0, string formatter = null);

        bool SetValueById(short id, IVariableValue value, out byte status);
        bool SetValueByIndex(short index, IVariableValue value, out byte status);
        bool SetValueToSlot(short index, byte slot, IVariableValue value, out byte status);
    }
}
