using GARDEZO.Communication.FC.Model;
using Xunit;

namespace GARDEZO.Tests.Communication
{
    /// <summary>
    /// The FC telegram's BCC: the XOR of every byte from STX up to the BCC.
    /// </summary>
    public class FcTelegramTests
    {
        [Fact]
        public void BccIsXorOfTelegramAndCatchesAChangedByte()
        {
            var telegram = new ParameterBlock();
            var binary = telegram.BinaryData;

            // STX 0x02, LGE 0x0E (12 payload bytes + ADR + BCC), all else zero.
            Assert.Equal(16, binary.Length);
            Assert.Equal(0x02 ^ 0x0E, binary[15]);
            Assert.True(telegram.IsBccValid);

            binary[5] = 0x40;
            Assert.False(new ParameterBlock(binary).IsBccValid);
        }

        [Fact]
        public void FileBlockReadsItsLengthAtItsOwnOffset()
        {
            // Two file blocks back to back in one receive buffer, the second shorter than the first.
            var buffer = new byte[] { 0x03, 0x06, 0x01, 0x42, 0x01, 0xAA, 0xBB, 0x00, 0x03, 0x04, 0x01, 0x42, 0x02, 0x00 };

            Assert.Equal(8, new FileBlock(buffer, 0).TelegramByteLength);
            Assert.Equal(6, new FileBlock(buffer, 8).TelegramByteLength);
        }
    }
}
