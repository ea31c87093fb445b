/*
 * Shared shape for serialized cache entries, pairing a three-part key with a payload. Both are
 * settable, so an entry can also be filled after parameterless construction.
 */
namespace GARDEZO.Platform.dotNet.SerializableCache.DAO
{
    public class IndexedItem<TValue>
	{
		protected IndexedItem()
		{}

		protected IndexedItem(SerializableIndex key, TValue item)
		{
		    Item = item;
            Key = key;
		}

		public TValue Item { get; set;}

	    public SerializableIndex Key { get; set; }
	}
}
