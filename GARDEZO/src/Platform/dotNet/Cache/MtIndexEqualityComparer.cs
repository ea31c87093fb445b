/*
 * Compares table references by Module and Table only. Two nulls count as equal and null hashes to
 * 0, so the hash stays consistent with Equals for dictionary keys.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Common.Utils.Hash;

namespace GARDEZO.Platform.dotNet.Cache
{
    public class MtIndexEqualityComparer : IEqualityComparer<IMtReference>
    {
        public bool Equals(IMtReference x, IMtReference y)
        {
            if (x == null && y == null) return true;
            if (x == null || y == null) return false;
            return x.Module == y.Module && x.Table == y.Table;

        }

        public int GetHashCode(IMtReference obj)
        {
            if (obj != null)
            {
                return HashGenerator.Generate(obj.Module, obj.Table);
            }
            return 0;
        }
    }
}
