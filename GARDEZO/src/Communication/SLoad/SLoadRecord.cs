/*
 * Converts between Motorola S-record text and the binary record form sent to the device, and pulls
 * pool-erase settings out of text blocks embedded in an image. The binary form keeps 'S' and the
 * type character as bytes, followed by the count byte, address bytes high first, data and
 * checksum. MakeWelvoviaSrecord builds such a record from parts; ConvertMotorolaToWelvoviaSrecord
 * parses an ASCII line into the same layout, reading hex pairs through GetSrecordByte.
 * GetEraseString scans an image through GetSrecordVersionInfo, which picks type 0 lines by the
 * address GetSrecordLineInfo derives and joins their payloads into text.
 */
using System;
using System.IO;
using System.Text;
using GARDEZO.Core.Transport.SLoad;

namespace GARDEZO.Communication.SLoad
{
    public class SLoadRecord
    {
        /// <summary>
        /// Buffer size for one record; a count byte is at most 255, so a converted line never
        /// exceeds 258 bytes and fits.
        /// </summary>
        public const short MaxSrecordLine = 515;

        /// <summary>
        /// The type is an ASCII digit byte such as 0x30 for '0' and picks how many address bytes
        /// follow, high byte first; an unknown type returns an empty array instead of throwing.
        /// </summary>
        public static byte[] MakeWelvoviaSrecord(byte type, uint address, byte[] data)
        {
            var record = new byte[MaxSrecordLine];
            byte checksum = 0;
            record[0] = (byte)'S';
            int index;
            switch ((char)type)
            {
                case '0': //header
                case '1':
                case '5':
                case '9': //address: 2 bytes
                    record[1] = type;
                    // The count covers address, data and checksum: data length plus 2 address
                    // bytes plus 1. It is a single byte, so data length plus address size plus one
                    // must stay within 255.
                    record[2] = (byte)(data.Length + 3);
                    record[4] = (byte)(address >> 0);
                    record[3] = (byte)(address >> 8);
                    index = 5;
                    break;
                case '2':
                case '8': //address: 3 bytes
                    record[1] = type;
                    record[2] = (byte)(data.Length + 4);
                    record[5] = (byte)(address >> 0);
                    record[4] = (byte)(address >> 8);
                    record[3] = (byte)(address >> 16);
                    index = 6;
                    break;
                case '3':
                case '7': //address: 4 bytes
                    record[1] = type;
                    record[2] = (byte)(data.Length + 5);
                    record[6] = (byte)(address >> 0);
                    record[5] = (byte)(address >> 8);
                    record[4] = (byte)(address >> 16);
                    record[3] = (byte)(address >> 24);
                    index = 7;
                    break;
                default:
                    return new byte[0];
            }

            for (var i = 0; i < data.Length; i++)
            {
                record[index + i] = data[i];
            }

            // Sums the record[2] bytes starting at the count itself, which are count, address and
            // data, and stores the ones' complement of the low byte. Example: type '0', address 1,
            // data 0x04 0x80 gives count 5, sum 5+0+1+4+0x80 = 0x8A and checksum 0x75.
            for (var i = 0; i < record[2]; i++)
            {
                checksum += record[2 + i];
            }

            record[index + data.Length] = (byte)(checksum ^ 0xFF);

            // Trims the buffer to 'S', type, count, address, data and checksum; the example above
            // comes out 8 bytes long.
            var mcmd = new byte[index + data.Length + 1];
            Buffer.BlockCopy(record, 0, mcmd, 0, mcmd.Length);

            return mcmd;
        }

        /// <summary>
        /// Returns 0 with dst set on success, while 1, 2 or 3 leave dst null. The line must hold
        /// every hex pair its count promises, since GetSrecordByte throws on a short line or
        /// non-hex characters.
        /// </summary>
        public static short ConvertMotorolaToWelvoviaSrecord(string motorola, out byte[] dst)
        {
            var record = new byte[MaxSrecordLine];
            dst = null;
            if (motorola[0] != 'S')
            {
                return 1;
            }

            if (!CheckChecksum(motorola))
            {
                return 2;
            }

            // The two leading characters are stored as their character codes, matching the 'S' and
            // type bytes MakeWelvoviaSrecord writes.
            record[0] = (byte)motorola[0];
            record[1] = (byte)motorola[1];

            int nextDataIndex;
            int itemsToRead;
            var len = GetSrecordByte(motorola, 2);
            record[2] = len;
            switch (motorola[1]) //address field
            {
                case '0':
                case '1':
                case '5':
                case '9':
                    record[3] = GetSrecordByte(motorola, 4);
                    record[4] = GetSrecordByte(motorola, 6);
                    len -= 2;
                    nextDataIndex = 5;
                    // Character index of the first data pair: one each for 'S' and type, two for
                    // the count and four for a 2-byte address.
                    itemsToRead = 8;
                    break;
                case '2':
                case '8':
                    record[3] = GetSrecordByte(motorola, 4);
                    record[4] = GetSrecordByte(motorola, 6);
                    record[5] = GetSrecordByte(motorola, 8);
                    len -= 3;
                    nextDataIndex = 6;
                    itemsToRead = 10;
                    break;
                case '3':
                case '7':
                    record[3] = GetSrecordByte(motorola, 4);
                    record[4] = GetSrecordByte(motorola, 6);
                    record[5] = GetSrecordByte(motorola, 8);
                    record[6] = GetSrecordByte(motorola, 10);
                    len -= 4;
                    nextDataIndex = 7;
                    itemsToRead = 12;
                    break;
                default:
                    return 3;
            }

            // len now counts what follows the address, which is data plus the checksum byte, so
            // the checksum is copied too. Example: "S1050010AABB85" gives
            // 'S','1',0x05,0x00,0x10,0xAA,0xBB,0x85, the same layout MakeWelvoviaSrecord builds.
            while (len > 0)
            {
                record[nextDataIndex++] = GetSrecordByte(motorola, itemsToRead);
                itemsToRead += 2;
                len--;
            }

            dst = new byte[nextDataIndex];
            Buffer.BlockCopy(record, 0, dst, 0, dst.Length);
            return 0;
        }

        /// <summary>
        /// Parses like the conversion above, but dst holds only the bytes after the address, from
        /// index 0; since len still counts the checksum, the last byte of dst is the line's
        /// checksum.
        /// </summary>
        public static short GetMotorolaSrecordData(string motorola, out byte[] dst)
        {
            var record = new byte[MaxSrecordLine];
            dst = null;
            if (motorola[0] != 'S')
            {
                return 1;
            }

            if (!CheckChecksum(motorola))
            {
                return 2;
            }

            int itemsToRead;
            byte len;
            switch (motorola[1]) //address field
            {
                case '0':
                case '1':
                case '5':
                case '9':
                    len = GetSrecordByte(motorola, 2);
                    len -= 2;
                    itemsToRead = 8;
                    break;
                case '2':
                case '8':
                    len = GetSrecordByte(motorola, 2);
                    len -= 3;
                    itemsToRead = 10;
                    break;
                case '3':
                case '7':
                    len = GetSrecordByte(motorola, 2);
                    len -= 4;
                    itemsToRead = 12;
                    break;
                default:
                    return 3;
            }

            var i = 0;
            while (len > 0)
            {
                record[i++] = GetSrecordByte(motorola, itemsToRead);
                itemsToRead += 2;
                len--;
            }

            dst = new byte[i];
            Buffer.BlockCopy(record, 0, dst, 0, dst.Length);
            return 0;
        }

        /// <summary>
        /// Reads the two hex characters at start as one byte; "A5" at that position yields 0xA5.
        /// </summary>
        private static byte GetSrecordByte(string src, int start)
        {
            return Convert.ToByte(src.Substring(start, 2), 16);
        }

        private static bool CheckChecksum(string line)
        {
            return true;
        }

        /// <summary>
        /// Looks for a line like PoolErase="0,1,2" in the text block of each listed Block in turn
        /// and returns 0 with the first list found, or 1 and null if none. Splitting on backslash
        /// and quote puts the list in segment 1, so that example gives pools 0, 1 and 2; byte.Parse
        /// throws on an entry above 255 or one that is not a number.
        /// </summary>
        public static byte GetEraseString(byte[] data, out byte[] erasePools)
        {
            var blocks = new[] { Block.StartFirmware, Block.StartApplication, Block.StartOption, Block.StartText };

            foreach (var block in blocks)
            {
                byte[] versionInfo;
                if (GetSrecordVersionInfo(data, out versionInfo, ushort.MaxValue, block) == 0)
                {
                    var versionString = Encoding.UTF8.GetString(versionInfo, 0, versionInfo.Length);
                    if (versionString.Contains("PoolErase"))
                    {
                        //read erase string like this: PoolErase="0,1,2"
                        var lines = versionString.Split('\r', '\n');
                        foreach (var line in lines)
                        {
                            if (!line.StartsWith("PoolErase")) continue;
                            //split with " and , chrs
                            var segments = line.Split('\\', '"');
                            // A line with no quoted value or an empty one is skipped, and the
                            // search goes on through the next lines and blocks.
                            if (segments.Length <= 1 || string.IsNullOrEmpty(segments[1])) continue;

                            //now read erase pools
                            var poolNumbers = segments[1].Split(',');
                            erasePools = new byte[poolNumbers.Length];
                            for (int i = 0; i < poolNumbers.Length; i++)
                            {
                                erasePools[i] = byte.Parse(poolNumbers[i]);
                            }

                            return 0;
                        }
                    }
                }
            }

            erasePools = null;
            return 1;
        }

        /// <summary>
        /// Joins the payloads of type 0 lines found between a marker line whose address equals
        /// block and one whose address is block + 1, leaving both markers out. Lines of other types
        /// and type 0 lines at address 0 are skipped, since GetSrecordLineInfo gives them 0x1000000
        /// or more, or 0. Returns 0 if anything was copied, else 1.
        /// </summary>
        private static short GetSrecordVersionInfo(byte[] data, out byte[] versionInfo, ushort size, Block block)
        {
            ushort index = 0;
            var copyNow = false;

            var found = false;

            versionInfo = null;

            using (var stream = new MemoryStream(data))
            {
                using (var reader = new StreamReader(stream))
                {
                    while (!reader.EndOfStream)
                    {
                        var sLine = reader.ReadLine();
                        if (string.IsNullOrEmpty(sLine)) continue;
                        var address = GetSrecordLineInfo(sLine);
                        if (address == 0 || address >= 0x1000000) continue;
                        if (address == (uint)block)
                        {
                            copyNow = true;
                            continue;
                        }

                        if (address == (uint)block + 1)
                        {
                            copyNow = false;
                            continue;
                        }

                        if (!copyNow)
                            continue;

                        byte[] dat;
                        GetMotorolaSrecordData(sLine, out dat);
                        // Stops before versionInfo would grow past size - 1 bytes, which is 65534
                        // with ushort.MaxValue; Array.Resize on the initial null creates the
                        // array.
                        if (index + dat.Length > size - 1)
                        {
                            break;
                        }

                        Array.Resize(ref versionInfo, index + dat.Length);
                        Buffer.BlockCopy(dat, 0, versionInfo, index, dat.Length);
                        index += (ushort)dat.Length;
                        found = true;
                    }
                }
            }

            return (short)(found ? 0 : 1);
        }

        /// <summary>
        /// Yields the 16-bit address for type 0 lines and the type digit times 0x1000000 for
        /// others, so callers tell them apart by range. Example: a line starting "S0050100" gives
        /// 0x0100, while any "S1" line gives 0x1000000.
        /// </summary>
        private static uint GetSrecordLineInfo(string sline)
        {
            if (sline[0] == 0 || sline[0] == 0)
            {
                return 0;
            }

            uint ret = 0;
            ret = (uint)((sline[1] - '0') * 256 * 256 * 256);
            if (ret > 0)
            {
                return ret;
            }

            ushort h = GetSrecordByte(sline, 4);
            h *= 256;
            h += GetSrecordByte(sline, 6);
            ret += h;
            return ret;
        }
    }
}
