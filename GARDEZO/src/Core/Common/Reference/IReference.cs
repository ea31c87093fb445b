/*
 * Combines the id, index, MTR, DDCP, FC, power-unit and name references, adding ReferenceType as a
 * System.Type.
 */
using System;

namespace GARDEZO.Core.Common.Reference
{
  public interface IReference : IIdOrIndexReference, IIdReference, IIndexReference, IMtrReference, IMtReference,
    IDdcpReference, IFcReference, IPMVReference, INameReference
  {
    Type ReferenceType { get; }
  }
}
