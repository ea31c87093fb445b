/*
 * Compares FC references by value rather than by identity, using parameter or menu number,
 * parameter index and parameter setup. It gives a hash built from the same three fields, so any
 * two references it treats as equal also hash alike.
 */
using System.Collections.Generic;
using GARDEZO.Common.Utils.Hash;
using GARDEZO.Core.Common.Reference;


namespace GARDEZO.Platform.dotNet.Cache
{
    public class FcReferenceEqualityComparer : IEqualityComparer<IFcReference>
    {
        #region IEqualityComparer<IFcReference> Members

        public bool Equals(IFcReference x, IFcReference y)
        {
            // Two nulls count as equal and exactly one null counts as unequal, so the field reads
            // below never touch null.
            if (ReferenceEquals(x, null) && ReferenceEquals(y, null))
            {
                return true;
            }

            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
            {
                return false;
            }

            return
                (x.ParameterOrMenuNumber == y.ParameterOrMenuNumber) &&
                (x.ParameterIndex == y.ParameterIndex) &&
                (x.ParameterSetup == y.ParameterSetup);
        }

        public int GetHashCode(IFcReference obj)
        {
            // A null reference hashes to 0, which matches Equals treating nulls as equal to each
            // other.
            return obj != null ? HashGenerator.Generate(obj.ParameterOrMenuNumber,
                obj.ParameterIndex,
                obj.ParameterSetup)
                : 0;
        }

        #endregion
    }
}
