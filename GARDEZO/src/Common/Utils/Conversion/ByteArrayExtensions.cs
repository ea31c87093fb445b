namespace GARDEZO.Common.Utils.Conversion
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Copies parts of byte arrays and maps them onto structures.
    /// </summary>
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Copy of the bytes from start up to, not including, end; end defaults to the array length
        /// and is clamped to it. For example {1, 2, 3, 4}.Slice(1, 3) gives {2, 3}.
        /// </summary>
        public static byte[] Slice(this byte[] source, int start, int end = -1)
        {
            if (end < 0 || end > source.Length)
            {
                end = source.Length;
            }
            var length = Math.Max(0, end - start);
            var result = new byte[length];
            Array.Copy(source, start, result, 0, length);
            return result;
        }

        /// <summary>
        /// Maps the bytes onto T in its marshalled layout, in the machine's byte order. Bytes past the
        /// structure are ignored and a shorter source leaves the remaining fields zero.
        /// </summary>
        public static T Unmarshal<T>(this byte[] source) where T : struct
        {
            var size = Marshal.SizeOf<T>();
            var buffer = new byte[size];
            Array.Copy(source, buffer, Math.Min(size, source.Length));

            var handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                return Marshal.PtrToStructure<T>(handle.AddrOfPinnedObject());
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
