/*
 * Loads a VBN table from a stream by reading it to the end in 2 KB chunks into one byte array for
 * the table constructor; AsBinary writes the header and row bytes back.
 */
using System.IO;

using GARDEZO.Core.Common.File;

namespace GARDEZO.DataTable.Vbn
{
    public class VbnFile : VbnTable, IBinaryFile
    {
        public VbnFile(Stream fileStream) : base(StreamToBytes(fileStream))
        {
        }

        private static byte[] StreamToBytes(Stream fileStream)
        {
            using (var ms = new MemoryStream())
            {
                //write the file-stream to a memory-stream, so we could convert it to byte-array
                var buffer = new byte[2048];
                int bytesRead;
                // Read may return fewer bytes than requested, so only bytesRead bytes are copied,
                // and a result of 0 ends the loop.
                while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, bytesRead);
                }
                return ms.ToArray();
            }
        }

        public byte[] AsBinary
        {
            get { return GetAsBinary(); }
        }
    }
}
