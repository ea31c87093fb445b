/*
 * Exposes a file's contents as a byte array.
 */
namespace GARDEZO.Core.Common.File
{
  public interface IBinaryFile
  {
    #region PROPERTIES

    byte[] AsBinary { get; }

    #endregion
  }
}
