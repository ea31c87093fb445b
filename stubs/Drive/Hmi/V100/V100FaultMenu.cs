// Stand-in for the fault menu a V100 drive builds on request (a device we lack).
using System.Collections.Generic;
using System.Linq;
using GARDEZO.Core.Variable;

namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// The drive's fault log and the dynamic tables (module 172) it writes when a tool asks for the
    /// fault menu: menu table 110 holds one row per fault, linked to its own menu table (111, 112,
    /// ...) whose two value items (table 2) show the fault's code and state (variables in table
    /// 80; state 1 = active, 4 = old). Texts are in text table 450.
    /// </summary>
    public class V100FaultMenu
    {
        public const short Module = 172;
        public const short MenuTable = 110;
        private const short ValueTable = 2;
        private const short VariableTable = 80;
        private const short TextTable = 450;
        private const ushort ActiveState = 1;
        private const ushort OldState = 4;

        private readonly V100DataTables _tables;
        private readonly V100Variables _variables;

        public V100FaultMenu(V100DataTables tables, V100Variables variables)
        {
            _tables = tables;
            _variables = variables;
        }

        public List<V100Fault> Faults { get; } = new List<V100Fault>();

        /// <summary>
        /// Writes the menu of the faults whose state is in the mask (FaultState bits).
        /// </summary>
        public void Build(uint stateMask)
        {
            var faults = Faults.Where(fault => (stateMask & (fault.Active ? ActiveState : OldState)) != 0).ToList();
            _tables.Add(Module, TextTable, V100Table.Texts(new[] { "Code", "State" }.Concat(faults.Select(fault => fault.Name)).ToArray()));
            var menu = new V100Table(V100Column.Link("Text"), V100Column.Link("Var"));
            var values = new V100Table(V100Column.Link("Text"), V100Column.Link("Var"));
            var variables = new V100Table(V100Column.Chars("VarName", 16), new V100Column("Type", (ushort)IecDataType.UInt16),
                new V100Column("Address", (ushort)IecDataType.UDInt32));
            for (var i = 0; i < faults.Count; i++)
            {
                var faultTable = (short)(MenuTable + 1 + i);
                menu.Add(Module, TextTable, (short)(3 + i), Module, faultTable, (short)0);
                var codeRow = (short)(2 * i + 1);
                var stateRow = (short)(2 * i + 2);
                _tables.Add(Module, faultTable, new V100Table(V100Column.Link("Text"), V100Column.Link("Var"))
                    .Add(Module, TextTable, (short)1, Module, ValueTable, codeRow)
                    .Add(Module, TextTable, (short)2, Module, ValueTable, stateRow));
                values.Add(Module, TextTable, (short)1, Module, VariableTable, codeRow);
                values.Add(Module, TextTable, (short)2, Module, VariableTable, stateRow);
                variables.Add("FaultCode", (ushort)IecDataType.UDInt32, (uint)0);
                variables.Add("FaultState", (ushort)IecDataType.UInt16, (uint)0);
                _variables.Add(Module, VariableTable, codeRow, new V100Variable("FaultCode", (ushort)IecDataType.UDInt32, faults[i].Code, true));
                _variables.Add(Module, VariableTable, stateRow,
                    new V100Variable("FaultState", (ushort)IecDataType.UInt16, faults[i].Active ? ActiveState : OldState, true));
            }
            _tables.Add(Module, MenuTable, menu);
            _tables.Add(Module, ValueTable, values);
            _tables.Add(Module, VariableTable, variables);
        }
    }
}
