/*
 * Computes MD5 hashes over a slice of a buffer. The System hasher is created on first use and
 * reused afterwards.
 */
using GARDEZO.Core.Platform.Security.Cryptography;
using System.Security.Cryptography;

namespace GARDEZO.Platform.Security.Cryptography
{
    public class MD5 : IMD5
    {
        private System.Security.Cryptography.MD5 _md5;

        public byte[] ComputeHash(byte[] buffer, int offset, int count)
        {
            if (_md5 == null)
            {
                _md5 = System.Security.Cryptography.MD5.Create();
            }

            // offset and count select the bytes to hash; for example, 0 and buffer.Length hash the
            // whole array.
            return _md5.ComputeHash(buffer, offset, count);
        }
    }
}
