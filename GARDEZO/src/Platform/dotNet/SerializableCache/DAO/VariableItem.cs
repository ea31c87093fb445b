/*
 * Serialized variable entry whose payload is a VariableValueContainer holding the value's type
 * code and binary data.
 */
namespace GARDEZO.Platform.dotNet.SerializableCache.DAO
{
    public class VariableItem : IndexedItem<VariableValueContainer>
	{
		private VariableItem()
		{}

        public VariableItem(SerializableIndex key, VariableValueContainer item)
            : base(key, item)
        { }
	}
}
