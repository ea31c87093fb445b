/*
 * Gives one parameter definition by short id, or all definitions as a list that comes with no
 * success flag.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Parameter;

namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface IParameterTransferObject
    {
        bool GetParameterDefinition(short id, out IParameterDefinition definition);
        List<IParameterDefinition> GetParameterDefinitions();
    }
}
