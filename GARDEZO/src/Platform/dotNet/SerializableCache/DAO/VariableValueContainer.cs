/*
 * Holds a variable value's data type code and binary form; Restore passes these back to
 * CreateVariableValue to rebuild the value.
 */
namespace GARDEZO.Platform.dotNet.SerializableCache.DAO
{
    public class VariableValueContainer
	{
		private VariableValueContainer()
		{}

        public VariableValueContainer(ushort type, byte[] data)
        {
            Type = type;
            Data = data;
        }

		public ushort Type { get; set; }

	    public byte[] Data { get; set; }
	}
}
