/*
 * Compares references by Module, Table and Row. Two nulls are equal and null hashes to 0, which
 * keeps hashing consistent with Equals for dictionary keys.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Common.Utils.Hash;

namespace GARDEZO.Platform.dotNet.Cache
{
    public class MtrIndexEqualityComparer : IEqualityComparer<IMtrReference>
    {
        public bool Equals(IMtrReference x, IMtrReference y)
        {
            if (x == null && y == null) return true;
            if (x == null || y == null) return false;
            return x.Module == y.Module && x.Table == y.Table && x.Row == y.Row;
        }

        public int GetHashCode(IMtrReference obj)
        {
            if (obj != null)
            {
                return HashGenerator.Generate(obj.Module, obj.Table, obj.Row);
            }
            return 0;
        }
    }
}
