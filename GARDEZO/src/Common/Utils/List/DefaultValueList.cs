/*
 * Builds, once at construction, a read-only view of a list in which the given positions are
 * filled, replaced or removed using one default value. All reads are served from that precomputed
 * copy. Every mutating IList member throws InvalidOperationException, and OriginalList hands back
 * a fresh copy of the input.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GARDEZO.Common.Utils.List
{
	using Enumerable = System.Linq.Enumerable;

	public class DefaultValueList<TValue> : IList<TValue>
	{
		#region Internal members

		private readonly IList<TValue> _listWithoutDefaultValues;
		private readonly IList<int> _defaultValueIndexes;
		private readonly DefaultValueOperation _operation;
		private readonly TValue _defaultValue;
		private readonly IList<TValue> _listWithDefaultValues;

		#endregion
		
		public DefaultValueList(IList<TValue> originalList, IList<int> defaultValueIndexes = null,
			DefaultValueOperation operation = DefaultValueOperation.Replace, TValue defaultValue = default(TValue))
		{
			_listWithoutDefaultValues = originalList;
			_defaultValueIndexes = defaultValueIndexes;
			_operation = operation;
			_defaultValue = defaultValue;

			_listWithDefaultValues = GetListWithDefaultValues();
		}

		/// <summary>
		/// Add treats the indexes as positions in the result, while Replace and Remove treat them
		/// as positions in the input.
		/// </summary>
		private IList<TValue> GetListWithDefaultValues()
		{
			List<TValue> listWithDVal = null;

			if (_operation == DefaultValueOperation.Add)
			{
				listWithDVal = new List<TValue>();

				// Add default values to the new list.
				var val = 0;
				// The result length is the input count plus the index count, so [a,b] with indexes
				// [1] yields [a,d,b]. Indexes must be distinct and below that length; otherwise
				// the input runs out and its indexer throws.
				for (var cnt = 0; cnt < (_listWithoutDefaultValues.Count + (_defaultValueIndexes?.Count ?? 0)); cnt++)
				{
					TValue nextVal;
					if ((_defaultValueIndexes ?? new List<int>()).Contains(cnt))
					{
						nextVal = _defaultValue;
					}
					else
					{
						nextVal = _listWithoutDefaultValues[val];
						val++;
					}
					listWithDVal.Add(nextVal);
				}
			}
			else
			{
				// Works on a copy so that Replace and Remove never alter the caller's list.
				listWithDVal = new List<TValue>(_listWithoutDefaultValues);

				// Replace/Remove values
				int x = 0;
				foreach (var next in (_defaultValueIndexes ?? new List<int>()))
				{
					switch (_operation)
					{
						case DefaultValueOperation.Replace:
							// Replace turns [a,b,c] with indexes [0] into [d,b,c]; an index
							// outside the list throws.
							listWithDVal[next] = _defaultValue;
							break;
						case DefaultValueOperation.Remove:
							// x counts earlier removals, so ascending indexes [1,3] on [a,b,c,d]
							// remove positions 1 and then 2, leaving [a,c].
							listWithDVal.RemoveAt(next - x);
							break;
					}
					x++;
				}
			}
			return listWithDVal;
		}

		#region IList<TValue> members

		public IEnumerator<TValue> GetEnumerator()
		{
			return _listWithDefaultValues.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Add(TValue item)
		{
			throw new System.InvalidOperationException("Not supported by DefaultValueList");
		}

		public void Clear()
		{
			throw new System.InvalidOperationException("Not supported by DefaultValueList");
		}

		public bool Contains(TValue item)
		{
			return _listWithDefaultValues.Contains(item);
		}

		public void CopyTo(TValue[] array, int arrayIndex)
		{
			_listWithDefaultValues.CopyTo(array, arrayIndex);
		}

		public bool Remove(TValue item)
		{
			throw new System.InvalidOperationException("Not supported by DefaultValueList");
		}

		public int Count
		{
			get { return _listWithDefaultValues.Count; }
		}

		public bool IsReadOnly
		{
			get { return true; }
		}

		public int IndexOf(TValue item)
		{
			return _listWithDefaultValues.IndexOf(item);
		}

		public void Insert(int index, TValue item)
		{
			throw new System.InvalidOperationException("Not supported by DefaultValueList");
		}

		public void RemoveAt(int index)
		{
			throw new System.InvalidOperationException("Not supported by DefaultValueList");
		}

		public TValue this[int index]
		{
			get { return _listWithDefaultValues[index]; }
			set { throw new System.InvalidOperationException("Not supported by DefaultValueList"); }
		}

		#endregion

		/// <summary>
		/// ToList builds a new list on each call, so edits to it touch neither the input nor this
		/// view.
		/// </summary>
		public IList<TValue> OriginalList => _listWithoutDefaultValues.ToList();
	}
}
