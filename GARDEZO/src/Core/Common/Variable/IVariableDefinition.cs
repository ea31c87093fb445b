/*
 * Identifies a variable by short id and name, linking its definition, value and unit text.
 */
namespace GARDEZO.Core.Common.Variable
{
    public interface IVariableDefinition
    {
        short Id { get; }
        IVarDefinition VarDefinition { get; }
        IVariableValue Value { get; }
        string Name { get; }
        string Unit { get; }
    }
}
