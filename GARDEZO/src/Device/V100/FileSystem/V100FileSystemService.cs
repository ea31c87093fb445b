/*
 * Carries out file and folder operations on the device through an IFileSystemObject, moving data
 * in chunks of at most 240 bytes. Reads and writes open a handle, transfer chunk by chunk at
 * growing offsets, and report the running byte count to an optional callback. Folder removal and
 * wildcard deletes list a directory and delete its entries one by one. They recurse into
 * subfolders when whole folders are removed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using GARDEZO.Core.Common.FileSystem;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Transport.HMI.Object;

namespace GARDEZO.Device.V100.FileSystem
{
	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	public class V100FileSystemService : IFileSystemService
	{
		private const int MaxMessageSize = 240;

		private readonly IFileSystemObject _fileObject;
		private readonly ILogger _logger;

		public V100FileSystemService(IFileSystemObject fileObject, ILogger logger)
		{
			_fileObject = fileObject;
			_logger = logger;
		}

	    public bool DeleteFile(string path)
		{
			LogDebugInfo("Deleting file " + path + ".");
			if (path.Contains("*"))
			{
				if (ClearFolder(path.Remove(path.LastIndexOf("*", StringComparison.Ordinal)), true))
					return true;
			}
			else
			{
				byte errorCode;
				// The result of a single delete is reported; the error code is not checked.
				if (_fileObject.DeleteFile(path, out errorCode))
					return true;
			}

			LogDebugInfo("Failed to delete file " + path + ".");
			return false;
		}

		public bool DeleteFolder(string path)
		{
			LogDebugInfo("Deleting folder " + path + ".");
			return ClearFolder(path, false);
		}

		public bool MakeDirectory(string path)
		{
			LogDebugInfo("Making directory " + path + ".");
			byte errorCode;
			return _fileObject.Mkdir(path, out errorCode);
		}

		public bool RemoveDirectory(string path)
		{
			LogDebugInfo("Removing directory " + path + ".");
			byte errorCode;
			return _fileObject.Rmdir(path, out errorCode);
		}

	    /// <summary>
	    /// A 500-byte file goes out as 240, 240 and 20 bytes at offsets 0, 240 and 480.
	    /// </summary>
	    public bool SendFile(string path, byte[] file, StatusUpdated status = null)
		{
			byte fileHandle = 0;
			byte errorCode = 0;
			int sentBytes = 0;
			bool ignoreReadOnlyError = false;

			if (!_fileObject.OpenFile(FileOpenMode.Write, path, out fileHandle, out errorCode))
			{
				return false;
			}

			while (sentBytes < file.Length)
			{
				var transferBytes = (file.Length - sentBytes > MaxMessageSize) ? MaxMessageSize : (file.Length - sentBytes);
				var fileData = new byte[transferBytes];
				Buffer.BlockCopy(file, sentBytes, fileData, 0, transferBytes);

				if (!_fileObject.WriteFile(fileHandle, (ushort)transferBytes, (uint)sentBytes, fileData, out errorCode))
				{
					// A readonly error retries the same chunk once without advancing. A second
					// readonly error in a row, or any other error, closes the handle and fails,
					// and any successful write resets the retry.
					if (errorCode == (byte)FileAccessReturnCodes.Readonly && !ignoreReadOnlyError)
					{
						ignoreReadOnlyError = true;
						continue;
					}
					else
					{
						_fileObject.CloseFile(fileHandle, out errorCode);
						return false;
					}
				}
				else
				{
					ignoreReadOnlyError = false;
				}

				sentBytes += transferBytes;

                status?.Invoke((uint) sentBytes);
			}

			return _fileObject.CloseFile(fileHandle, out errorCode);
		}

	    /// <summary>
	    /// Asks for 240 bytes at the current offset and appends the result. A chunk shorter than
	    /// 240 or a ReadEOF error ends the read, so a 500-byte file takes reads of 240, 240 and 20.
	    /// </summary>
	    public bool GetFile(string path, out byte[] file, StatusUpdated status = null)
		{
			byte fileHandle = 0;
			byte errorCode = 0;
			uint receivedBytes = 0;
			file = new byte[0];

			if (_fileObject.OpenFile(FileOpenMode.Read, path, out fileHandle, out errorCode))
			{
				byte[] fileData;
				do
				{
					if (_fileObject.ReadFile(fileHandle, MaxMessageSize, receivedBytes, out fileData, out errorCode))
					{
						var tempFileData = new byte[fileData.Length + file.Length];
						Buffer.BlockCopy(file, 0, tempFileData, 0, file.Length);
						Buffer.BlockCopy(fileData, 0, tempFileData, file.Length, fileData.Length);
						receivedBytes += (uint)fileData.Length;

						file = tempFileData;

					    status?.Invoke(receivedBytes);
					}
					else
					{
						if (errorCode == (byte)FileAccessReturnCodes.ReadEOF)
							break;
						else
							return false;
					}
				} while (fileData.Length == MaxMessageSize);
			}

			return _fileObject.CloseFile(fileHandle, out errorCode);
		}

		public bool GetDirList(string dirPath, out IList<IDirectoryEntry> list)
		{
			LogDebugInfo("Getting directory listing for path " + dirPath + ".");

			list = new List<IDirectoryEntry>();

			string entry;
			var instance = (ushort)0;
			byte errorCode;
			// Entries are fetched by increasing instance number until DirList fails. Names
			// starting with '.' are skipped, and the method returns true however the listing ends.
			while (_fileObject.DirList(instance++, dirPath, out entry, out errorCode))
			{
				LogDebugInfo("Found entry " + entry);
				var temp = new V100DirectoryEntry(entry);
				if (!temp.Name.StartsWith(".") && !temp.Name.StartsWith(".."))
					list.Add(new V100DirectoryEntry(entry));
			}

			return true;
		}

	    /// <summary>
	    /// With clearOnlyFiles set, subfolders are skipped and the folder is kept. Otherwise each
	    /// subfolder is cleared recursively and the folder is removed after its contents. The work
	    /// stops at the first failure.
	    /// </summary>
	    private bool ClearFolder(string folderPath, bool clearOnlyFiles)
		{
			IList<IDirectoryEntry> list = null;
			GetDirList(folderPath, out list);

			for (var i = 0; i < list.Count; i++)
			{
				if ((list[i].Attribute & DirectoryEntryAttribute.Directory) == DirectoryEntryAttribute.Directory)
				{
					// Path.Combine may join with a backslash, so backslashes are turned into '/'
					// for device paths.
					if (!clearOnlyFiles && !ClearFolder(Path.Combine(folderPath, list[i].Name).Replace("\\", "/"), false))
						return false;
				}
				else if (!DeleteFile(Path.Combine(folderPath, list[i].Name).Replace("\\", "/")))
				{
					return false;
				}
			}
			
			return clearOnlyFiles || RemoveDirectory(folderPath);
		}

	    private void LogDebugInfo(string message)
		{
			_logger.Debug(message);
		}
	}
}
