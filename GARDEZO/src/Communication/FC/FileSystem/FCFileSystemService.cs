using System.Collections.Generic;
using GARDEZO.Communication.FC.Model;
using GARDEZO.Core.Common.FileSystem;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Transport.FC.FileSystem;
using GARDEZO.Core.Transport.FC.Protocol;

namespace GARDEZO.Communication.FC.FileSystem
{
    /// <summary>
    /// Reads files from the board.
    /// </summary>
    public class FCFileSystemService : IFcFileSystemService
    {
        private readonly IFcProtocol _protocol;
        private readonly ILogger _logger;
        private readonly bool _isLittleEndian;

        public FCFileSystemService(IFcProtocol protocol, ILogger logger, bool isLittleEndian = false)
        {
            _protocol = protocol;
            _logger = logger;
            _isLittleEndian = isLittleEndian;
        }

        /// <summary>
        /// The burst size comes from the request block. Each round sends the request, collects up
        /// to that many replies, then sends a reply block that either acknowledges or names the
        /// first failed telegram.
        /// </summary>
        public bool RequestFileTransfer(ushort fileIdentifier, out byte[] fileData, StatusUpdated status = null)
        {
            IFileSystemBlock fileRequestBlock = new FileRequestBlock(fileIdentifier);
            // ReSharper disable once InconsistentNaming
            var NoOfTelegramsInBurst = ((FileRequestBlock) fileRequestBlock).NoOfTelegramsInBurst; 
            var data = new List<byte>();
            bool allRepliesOk;
            IList<IFileBlock> replies;

            // The loop ends only when a burst comes back complete and shorter than
            // NoOfTelegramsInBurst. A burst of exactly full size triggers another round, and any
            // failed reply repeats the request with no limit on retries.
            do
            {
                allRepliesOk = true;
                replies = _protocol.ExecuteBinaryCommand(fileRequestBlock, NoOfTelegramsInBurst, 0);

                // ReSharper disable once InconsistentNaming
                var ERR = ReplyToFileBlock.Code.NoError;
                // ReSharper disable once InconsistentNaming
                byte NUM = 0;
                byte? nextNumber = null;

                // Data from replies before a failure is already appended; replies after the failed
                // one are dropped, and the reply block asks for a resend from NUM. The telegrams of
                // a burst are numbered one after another, so a gap in the numbers fails at the
                // first telegram that was lost on the way.
                foreach (var reply in replies)
                {
                    if(!reply.Ok || reply.TelegramNumber != (nextNumber ?? reply.TelegramNumber))
                    {
                        ERR = ReplyToFileBlock.Code.Error;
                        NUM = reply.Ok ? nextNumber.Value : reply.TelegramNumber;
                        allRepliesOk = false;
                        break;
                    }

                    // copy the bytes to file
                    data.AddRange(reply.FileData);
                    nextNumber = (byte)(reply.TelegramNumber + 1);

                    status?.Invoke((uint)data.Count);
                }

                // update fileRequestBlock with response. (0 defaults if there is no error)
                fileRequestBlock = new ReplyToFileBlock(ERR, NUM);
            }
            while (replies.Count == NoOfTelegramsInBurst || !allRepliesOk);

            fileData = data.ToArray();
            // The method only returns after the loop ends, so it always reports true.
            return true;
        }
    }
}
