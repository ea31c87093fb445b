/*
 * Base for device variables. It stores the data type, address and name, and passes the module,
 * table and row location to DeviceReference. ToString labels the variable by its runtime subtype.
 */
using GARDEZO.Common.Utils;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Variable;

namespace GARDEZO.Device.Base.Variable
{
  public abstract class VariableBase : DeviceReference, IVariable
  {
    protected VariableBase(ushort type, uint address, short module, short table, short row, string name)
      : base(module,table,row)
    {
      DataType = type;
      Address = address;
      // FullName and Name start with the same value, and their private setters leave them
      // unchangeable outside this class.
      FullName = Name = name;
    }

    public ushort DataType { get; private set; }

    public string FullName { get; private set; }

    public string Name { get; private set; }

    public uint Address { get; private set; }

    public virtual bool ReadOnly { get { return false; }}

    public override string ToString()
    {
      // FirmwareVariable is checked before ApplicationVariable, and any other subtype falls back
      // to the "Var" prefix.
      if (this is FirmwareVariable)
        return string.Format("FW Var {0}, {1}", Name, base.ToString());
      if (this is ApplicationVariable)
        return string.Format("App Var {0}, {1}", Name, base.ToString());
      return string.Format("Var {0}, {1}", Name, base.ToString());
    }

  }
}
