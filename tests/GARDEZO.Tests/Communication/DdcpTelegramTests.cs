/*
 * Feeds DDCPAsyncProtocol and DDCPSyncProtocol hand-built byte chunks through an in-memory channel
 * and checks which telegrams reach TelegramReceived or SendAndReceive. Each test transmits
 * requests, takes the bytes the protocol put on the channel and feeds them back as the drive's
 * reply, so a reply is the request echoed. Corrupting, splitting or delaying those bytes tests CRC
 * rejection with a resend, reassembly across chunks, and matching a reply to its own request.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GARDEZO.API.Common;
using GARDEZO.Communication.DDCP.Transport;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Transport.DDCP;
using Xunit;

namespace GARDEZO.Tests.Communication
{
    /// <summary>
    /// The DDCP transport checks the CRC byte of every telegram it receives.
    /// </summary>
    public class DdcpTelegramTests
    {
        /// <summary>
        /// Transmit only records the bytes. Receive raises DataReceived on the caller's thread as
        /// if the bytes came from the drive, so the protocol has handled them before Receive
        /// returns.
        /// </summary>
        private sealed class LoopChannel : IMessageChannel
        {
            public readonly List<byte[]> Sent = new List<byte[]>();
            public void Transmit(byte[] message) => Sent.Add(message);
            public void Receive(byte[] message) => DataReceived?.Invoke(this, message);
            public string Name => "loop";
            public string ShortName => "loop";
            public event DataReceived DataReceived;
        }

        [Fact]
        public void TelegramWithCorruptedCrcIsRejectedAndTheRequestResent()
        {
            var channel = new LoopChannel();
            var protocol = new DDCPAsyncProtocol(channel, new LoggerMock());
            var received = new List<IDDCPTelegram>();
            protocol.TelegramReceived += (sender, telegram) => received.Add(telegram);

            var request = new DDCPTelegram(null, 0, 2) { MessageType = (byte)DDCPMessageTypes.ReadParamValue, MessageData = new byte[] { 0x01, 0x02 } };
            protocol.Transmit(request);
            var reply = (byte[])channel.Sent[0].Clone();

            // Inverting every bit of the last byte, the CRC, must drop the telegram and make the
            // protocol send the request again, which shows as a second entry in Sent.
            reply[reply.Length - 1] ^= 0xFF;
            channel.Receive(reply);
            Assert.Empty(received);
            Assert.Equal(2, channel.Sent.Count);

            // XOR with 0xFF a second time restores the original byte, so the same bytes now pass
            // the check.
            reply[reply.Length - 1] ^= 0xFF;
            channel.Receive(reply);
            Assert.Single(received);
            Assert.Equal(new byte[] { 0x01, 0x02 }, received[0].MessageData);
        }

        [Fact]
        public void BytesAfterATelegramInTheSameChunkStartTheNextTelegram()
        {
            var channel = new LoopChannel();
            var protocol = new DDCPAsyncProtocol(channel, new LoggerMock());
            var received = new List<IDDCPTelegram>();
            protocol.TelegramReceived += (sender, telegram) => received.Add(telegram);

            protocol.Transmit(new DDCPTelegram(null, 0, 2) { MessageType = (byte)DDCPMessageTypes.ReadParamValue, MessageData = new byte[] { 0x01, 0x02 } });
            protocol.Transmit(new DDCPTelegram(null, 0, 2) { MessageType = (byte)DDCPMessageTypes.ReadParamValue, MessageData = new byte[] { 0x03, 0x04 } });
            var first = channel.Sent[0];
            var second = channel.Sent[1];

            // The first chunk holds the whole first telegram and the first three bytes of the second.
            var chunk = new byte[first.Length + 3];
            first.CopyTo(chunk, 0);
            System.Array.Copy(second, 0, chunk, first.Length, 3);
            channel.Receive(chunk);
            // The rest of the second telegram arrives alone. Both telegrams must come out in
            // order, which needs the three leftover bytes kept as the start of the next telegram.
            channel.Receive(second[3..]);

            Assert.Equal(2, received.Count);
            Assert.Equal(new byte[] { 0x01, 0x02 }, received[0].MessageData);
            Assert.Equal(new byte[] { 0x03, 0x04 }, received[1].MessageData);
        }

        [Fact]
        public void ALateReplyToATimedOutRequestDoesNotEndTheWaitForTheNext()
        {
            var channel = new LoopChannel();
            // The sync layer is built with 100 as its wait. The first call passes none and, with
            // no reply fed, must throw TimeoutException.
            var protocol = new DDCPSyncProtocol(new DDCPAsyncProtocol(channel, new LoggerMock()), 100);
            Assert.Throws<TimeoutException>(() => protocol.SendAndReceive(
                new DDCPTelegram(null, 0, 2) { MessageType = (byte)DDCPMessageTypes.ReadParamValue, MessageData = new byte[] { 0x01, 0x02 } }));
            // The reply to the timed-out request arrives only now and must not be taken as the
            // answer to the next request.
            channel.Receive(channel.Sent[0]);

            // The drive answers the next request a little later, on a thread of its own.
            var answer = new Thread(() =>
            {
                // Waits until the second request is on the channel, then 50 more, so
                // SendAndReceive is already waiting when the echo comes.
                while (channel.Sent.Count < 2)
                    Thread.Sleep(5);
                Thread.Sleep(50);
                channel.Receive(channel.Sent[1]);
            });
            answer.Start();
            var reply = protocol.SendAndReceive(
                new DDCPTelegram(null, 0, 2) { MessageType = (byte)DDCPMessageTypes.ReadParamValue, MessageData = new byte[] { 0x03, 0x04 } }, 5000);

            // Data 03 04 shows the call returned its own reply, not the late 01 02.
            Assert.Equal(new byte[] { 0x03, 0x04 }, reply.MessageData);
            answer.Join();
        }
    }
}
