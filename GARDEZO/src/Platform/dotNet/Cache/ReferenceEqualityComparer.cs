/*
 * Compares references of several kinds by dispatching on ReferenceType and checking only the
 * fields that kind uses. References of different kinds are never equal, and a kind not listed
 * makes Equals throw NotImplementedException. GetHashCode covers the same kinds except
 * IPMVReference, which falls through to 0.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Common.Utils.Hash;

namespace GARDEZO.Platform.dotNet.Cache
{
    public class ReferenceEqualityComparer : IEqualityComparer<IReference>
    {
        public bool Equals(IReference x, IReference y)
        {
            if (x == null && y == null) return true;
            if (x == null || y == null) return false;
            // Checked first, so each branch below can assume both sides are the same kind.
            if (x.ReferenceType != y.ReferenceType) return false;

            if (x.ReferenceType == typeof(IPMVReference))
            {
                return x.PowerUnitNumber == y.PowerUnitNumber &&
                       x.PowerUnitModule == y.PowerUnitModule &&
                       x.PowerUnitVariable == y.PowerUnitVariable;
            } 
            
            if (x.ReferenceType == typeof(IMtrReference))
            {
                return x.Module == y.Module &&
                       x.Table == y.Table &&
                       x.Row == y.Row;
            }
            
            if (x.ReferenceType == typeof(IIdReference))
            {
                return x.Id == y.Id;
            }

            if (x.ReferenceType == typeof(IIndexReference))
            {
                return x.IsSystemIndex == y.IsSystemIndex &&
                       x.Index == y.Index &&
                       x.Slot == y.Slot;
            }

            if (x.ReferenceType == typeof(IFcReference))
            {
                return x.ParameterOrMenuNumber == y.ParameterOrMenuNumber &&
                       x.ParameterIndex == y.ParameterIndex;
            }

            throw new NotImplementedException("TODO!");
        }

        public int GetHashCode(IReference obj)
        {
            if (obj == null) return 0;

            if (obj.ReferenceType == typeof (IMtrReference))
            {
                return HashGenerator.Generate(obj.Module, obj.Table, obj.Row);
            } 
            
            if (obj.ReferenceType == typeof(IIdReference))
            {
                // The Id itself is the hash; for example, Id 42 hashes to 42.
                return obj.Id;
            }

            if (obj.ReferenceType == typeof(IIndexReference))
            {
                // The bool becomes 0 or 1 so it can be combined with the integer fields.
                return HashGenerator.Generate(obj.Index, Convert.ToInt32(obj.IsSystemIndex), obj.Slot);
            }

            if (obj.ReferenceType == typeof(IFcReference))
            {
                return HashGenerator.Generate(obj.ParameterOrMenuNumber, obj.ParameterIndex);
            }
            
            // PMV references and unknown kinds all hash to 0. Equal PMV references therefore still
            // hash alike, and Equals tells unequal ones apart.
            return 0;
        }
    }
}
