/*
 * Checks the HMI framing in MessageParser in both directions. A message is cut into checksummed
 * frames, and the frames are joined into one byte list as they would arrive on the wire. A second
 * parser then takes them off one at a time, and ParseHmiFramesToMessage rebuilds the message.
 * ChecksumGenerator.TestChecksum has to accept each produced frame and refuse one with a flipped
 * bit. The last test wraps an inner protocol that raises its reply inside the send call in
 * SyncDeviceProtocol, and expects the blocking call to still return that reply.
 */
using System.Collections.Generic;
using System.Linq;
using GARDEZO.Communication.HMIProtocol;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Transport.HMI;
using Xunit;

namespace GARDEZO.Tests.Communication
{
    /// <summary>
    /// The HMI data link: a message split into DLE-framed, stuffed and checksummed blocks is read back whole.
    /// </summary>
    public class HmiFramingTests
    {
        [Fact]
        public void MessageFramedIntoBlocksParsesBack()
        {
            // 0x10 is DLE: it is stuffed on the wire and must come back single.
            var data = Enumerable.Range(0, 70).Select(i => (byte)(i % 3 == 0 ? 0x10 : i)).ToArray();
            // Every index divisible by 3 becomes 0x10, so 24 of the 70 data bytes are DLE. With 32
            // given to the sending parser, they come out as three frames, and the receiving parser
            // is built with the same value.
            var sender = new MessageParser(32);
            var frames = sender.ParseHmiMessageToFrames(new HmiMessage { Type = MessageType.READ, Object = 0x22, Data = data });
            Assert.Equal(3, frames.Count);

            // The frames are concatenated into one list so the receiver sees a continuous stream,
            // not frame boundaries.
            var wire = frames.SelectMany(frame => frame).ToList();
            var receiver = new MessageParser(32);
            var received = new List<byte[]>();
            for (var block = 0; block < 3; block++)
            {
                // GetNextFrame takes the list by ref and removes the bytes of each frame it
                // returns, as the Assert.Empty after the loop shows, so three calls walk the
                // stream in order.
                Assert.Equal(FrameParserCode.FrameComplete, receiver.GetNextFrame(ref wire, out var frame));
                Assert.True(ChecksumGenerator.TestChecksum(frame));
                // The operator byte carries the 2-bit block counter behind its 0x04 flag.
                Assert.Equal(0x04 | block, frame[2] & 0x07);
                received.Add(frame);
            }
            Assert.Empty(wire);

            // Equal Data shows that each stuffed DLE came back as a single byte.
            var message = MessageParser.ParseHmiFramesToMessage(received);
            Assert.Equal(MessageType.READ, message.Type);
            Assert.Equal(0x22, message.Object);
            Assert.Equal(data, message.Data);
        }

        [Fact]
        public void FrameWithBadChecksumIsRefused()
        {
            var frame = new MessageParser(32).ParseHmiMessageToFrames(
                new HmiMessage { Type = MessageType.WRITE, Object = 0x05, Data = new byte[] { 1, 2, 3 } })[0];
            Assert.True(ChecksumGenerator.TestChecksum(frame));

            // Flipping the lowest bit of the frame's last byte must be enough for TestChecksum to
            // fail.
            frame[frame.Length - 1] ^= 0x01;

            Assert.False(ChecksumGenerator.TestChecksum(frame));
        }

        /// <summary>
        /// Echoes the outgoing message as its own reply by raising DataReceived synchronously from
        /// SendRead and SendWriteWithResponse; SendWrite raises nothing and State is always
        /// Connected.
        /// </summary>
        private sealed class AnsweringProtocol : IAsyncDeviceProtocol
        {
            public event ProtocolDataReceived DataReceived;
            public ProtocolState State => ProtocolState.Connected;
            public void Connect() { }
            // The drive answers before SendRead returns.
            public void SendRead(IDeviceProtocolMessage outMessage) => DataReceived?.Invoke(this, outMessage);
            public void SendWriteWithResponse(IDeviceProtocolMessage outMessage) => DataReceived?.Invoke(this, outMessage);
            public void SendWrite(IDeviceProtocolMessage outMessage) { }
            public void Dispose() { }
        }

        [Fact]
        public void AReplyArrivingWhileTheRequestIsSentIsReturned()
        {
            var protocol = new SyncDeviceProtocol(new AnsweringProtocol(), 200);
            var request = new HmiMessage { Type = MessageType.READ, Object = 0x22, Data = new byte[] { 1 } };

            // Assert.Same below proves that the returned object is the reply raised during the
            // send, which here is the request itself.
            protocol.SendRead(request, out var read);
            protocol.SendWriteWithResponse(request, out var written);

            Assert.Same(request, read);
            Assert.Same(request, written);
        }
    }
}
