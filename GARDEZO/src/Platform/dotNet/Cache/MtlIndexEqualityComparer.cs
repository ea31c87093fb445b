/*
 * Compares references by Module, Table and Language. Two nulls are equal and null hashes to 0,
 * which keeps dictionary lookups consistent with Equals.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Common.Utils.Hash;

namespace GARDEZO.Platform.dotNet.Cache
{
    public class MtlIndexEqualityComparer : IEqualityComparer<IMtlReference>
    {
        public bool Equals(IMtlReference x, IMtlReference y)
        {
            if (x == null && y == null) return true;
            if (x == null || y == null) return false;
            return x.Module == y.Module && x.Table == y.Table && x.Language == y.Language;
        }

        public int GetHashCode(IMtlReference obj)
        {
            if (obj != null)
            {
                return HashGenerator.Generate(obj.Module, obj.Table, obj.Language);
            }
            return 0;
        }
    }
}
