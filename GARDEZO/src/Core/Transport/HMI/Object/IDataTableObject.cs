/*
 * Table access over device data. GetColumnInfo and GetRowCount take an MT reference, while the
 * row, cell and column calls take an MTR reference. ReadColumn reads the requested column indexes
 * from a row offset and returns each cell's byte size with its bytes.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Transport.HMI.Object;

public interface IDataTableObject
{
    bool GetColumnInfo(IMtReference index, ushort firstCol, out byte[] value, out byte status);
    bool ReadColumn(IMtrReference index, ushort rowOffset, IList<int> columnIndexes, out IList<int> byteSizes, out IList<IList<byte>> value, out byte status);
    int GetRowCount(IMtReference index);
    bool GetCellAsString(IMtrReference index, string column, out string value, out byte status);
    bool GetRow(IMtrReference index, out byte[] value, out byte status);
}
