namespace GARDEZO.Core.Common.Reference
{
    /// <summary>
    /// A module/table reference that also carries the variable's name.
    /// </summary>
    public interface IMtnReference : IMtReference, INameReference
    {
    }
}
