// Stand-in for the DDCP service of a VLT drive's control card: answers each request telegram from the in-memory drive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.DDCP.DataModel;
using GARDEZO.Communication.DDCP.Transport;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.Control;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace Drive.Stub.Ddcp
{
    /// <summary>
    /// Builds the reply telegram for one request. Telegram framing, CRC, menu entries and parameter
    /// references go through GARDEZO's own classes; the replies carry the byte layouts GARDEZO's
    /// DDCP response classes read. One handler serves one connection.
    /// </summary>
    public sealed class DdcpRequestHandler
    {
        /// <summary>
        /// Data of one "send again" answer: the client resends its last request.
        /// </summary>
        private const byte ResendRequest = 0x21;
        private const int FileChunkSize = 240;
        private static readonly int[] Version = { 1, 1, 0 };

        private readonly VltDrive _drive;
        private byte[] _file;
        private int _filePosition;
        private int _fileChunk;

        public DdcpRequestHandler(VltDrive drive)
        {
            _drive = drive;
        }

        /// <summary>
        /// Answers a request; close is set when the client signalled that it ends the connection.
        /// </summary>
        public DDCPTelegram Handle(DDCPTelegram request, out bool close)
        {
            close = false;
            if (request.Crc != request.CalculateCrc())
            {
                return Answer(request, 0, new[] { ResendRequest });
            }

            var data = request.MessageData;
            lock (_drive)
            {
                switch ((DDCPMessageTypes)request.MessageType)
                {
                    case DDCPMessageTypes.GetMenuChildren:
                        return GetMenuChildren(request, data.ToUInt16(0, true));
                    case DDCPMessageTypes.GetStaticParamAttributes:
                        return Answer(request, request.TypeHeader, PerNumber(data, 3, StaticAttributes));
                    case DDCPMessageTypes.GetDynamicParamAttributes:
                        return Answer(request, request.TypeHeader, PerNumber(data, 3, DynamicAttributes));
                    case DDCPMessageTypes.GetParamChoiceList:
                        return Answer(request, request.TypeHeader, PerNumber(data, 4, ChoiceVisibility));
                    case DDCPMessageTypes.GetParamIndexFunction:
                        return Answer(request, request.TypeHeader, PerNumber(data, 2, p => new[] { (byte)ParameterError.NoTextArrayAvailable }));
                    case DDCPMessageTypes.GetParamIndices:
                        return Answer(request, request.TypeHeader, PerNumber(data, 2, Indices));
                    case DDCPMessageTypes.GetParamTextIds:
                        return Answer(request, request.TypeHeader, PerNumber(data, 2, TextIds));
                    case DDCPMessageTypes.GetParamTexts:
                        return Answer(request, request.TypeHeader, PerNumber(data, 2, Texts));
                    case DDCPMessageTypes.GetLanguageSelection:
                        return Answer(request, 0, Concat(Language(0, "English"), Language(1, "Deutsch"), Language(20, "Suomi")));
                    case DDCPMessageTypes.GetStatusLine:
                        return GetStatusLine(request);
                    case DDCPMessageTypes.ReadParamValue:
                        return ReadParameterValues(request, data);
                    case DDCPMessageTypes.WriteParamValue:
                        return WriteParameterValue(request, data);
                    case DDCPMessageTypes.GetLast10Changes:
                        return Answer(request, 0, Concat(_drive.LastChanges.Select(U16).ToArray()));
                    case DDCPMessageTypes.StartStopLcpCopy:
                        var accepted = (request.TypeHeader == 1) != _drive.LcpCopyRunning;
                        _drive.LcpCopyRunning = accepted ? request.TypeHeader == 1 : _drive.LcpCopyRunning;
                        return Answer(request, (byte)(accepted ? 1 : 0), new byte[0]);
                    case DDCPMessageTypes.GetLcpRestoreList:
                        return GetRestoreList(request, (LcpRestoreListType)request.TypeHeader);
                    case DDCPMessageTypes.SetPassword:
                        _drive.PasswordEntered = CustomBitConverter.ToUInt32(data, 0, true) == _drive.Password;
                        return Answer(request, 0, new[] { (byte)(_drive.PasswordEntered ? LcpAccess.ReadAndWriteable : LcpAccess.Readable) });
                    case DDCPMessageTypes.KeyboardStatus:
                        return Answer(request, 0, new[] { (byte)_drive.Press((Keys)data.ToUInt16(0, true)) });
                    case DDCPMessageTypes.SetHandOnReference:
                        return SetHandOnReference(request, data.ToInt32(0, true));
                    case DDCPMessageTypes.GetLocalSetpointAndActualSpeedReference:
                        return Answer(request, 0, Concat(I32(_drive.LocalReference), I32(_drive.ActualSpeed)));
                    case DDCPMessageTypes.GetAlarmTexts:
                        return GetAlarmTexts(request);
                    case DDCPMessageTypes.GetActiveAlarms:
                        return GetActiveAlarms(request);
                    case DDCPMessageTypes.GetAlarmLog:
                        return GetAlarmLog(request);
                    case DDCPMessageTypes.CloseConnection:
                        close = true;
                        _drive.ClosedConnections++;
                        return Answer(request, 0, data);
                    case DDCPMessageTypes.PingIndication:
                        _drive.Pings++;
                        return Answer(request, 0, new byte[0]);
                    case DDCPMessageTypes.GetDdcpVersion:
                        return Answer(request, 0, Concat(I32(Version[0]), I32(Version[1]), I32(Version[2])));
                    case DDCPMessageTypes.Winking:
                        _drive.Winking = data[0] == (byte)WinkCommand.StartWink;
                        _drive.Winks += _drive.Winking ? 1 : 0;
                        return Answer(request, 0, new[] { data[0], (byte)Reply.Ack });
                    case DDCPMessageTypes.StartWizard:
                        return StartStopWizard(request, data[0] == (byte)Reply.Ack);
                    case DDCPMessageTypes.InitiateFileTransfer2:
                        return InitiateFileTransfer(request, (FileType)data[0]);
                    case DDCPMessageTypes.PollFileTransfer:
                        return PollFileTransfer(request, (Acknowledge)request.TypeHeader);
                    case DDCPMessageTypes.DescribeWizardPage:
                        return DescribeWizardPage(request);
                    case DDCPMessageTypes.GotoNextWizardScreen:
                        return GotoNextWizardScreen(request, (Keys)data.ToUInt16(0, true));
                    case DDCPMessageTypes.ChangeWizardParamValue:
                        return ChangeWizardParameter(request, data);
                    default:
                        return Answer(request, 0, new[] { (byte)ParameterError.DdcpTelegramTypeMissing });
                }
            }
        }

        #region Data model

        private DDCPTelegram GetMenuChildren(DDCPTelegram request, ushort id)
        {
            if (!_drive.Menus.TryGetValue(id, out var entries))
            {
                return Answer(request, 0, new byte[0]);
            }

            var elements = entries.Select(entry =>
            {
                var bytes = new byte[9];
                var element = new MenuElement(bytes, 0, true) { Type = entry.Type };
                element.TextId = entry.TextId;
                element.HelpTextId = (ushort)(entry.TextId + (element.IsMenuType ? 2 : 1));
                if (element.IsMenuType)
                {
                    element.MenuTextId = entry.MenuTextId;
                }
                element.Id = entry.Id;
                return bytes.Take(element.Size).ToArray();
            });
            return Answer(request, (byte)entries.Count, Concat(elements.ToArray()));
        }

        private byte[] StaticAttributes(VltParameter p)
        {
            if (p == null)
            {
                return new[] { (byte)ParameterError.InvalidPnu };
            }

            var flags = (p.Choices != null ? ParameterFlags.EnumeratedParameter : 0)
                        | (p.InRestoreList ? ParameterFlags.StoreInLcpCopy : 0)
                        | (p.Access == ParameterAccess.AtReadwrite ? ParameterFlags.ChangeRunning : 0);
            var lcpAccess = p.Access == ParameterAccess.AtReadwrite ? LcpAccess.ReadAndWriteable : LcpAccess.Readable;
            var bytes = new List<byte>
            {
                (byte)ParameterError.NoError, (byte)p.Type, (byte)((int)DisplayFormat.Decimal << 4 | (int)lcpAccess),
                (byte)p.Setups, p.Scale, p.ArrayLength, (byte)flags
            };
            if (p.Choices != null)
            {
                bytes.Add((byte)p.Choices.Length);
                foreach (var choice in p.Choices)
                {
                    bytes.AddRange(U16(choice[0]));
                    bytes.AddRange(U16(choice[1]));
                }
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Limits take the wire size of the type, at least 4 bytes; strings give their maximum length.
        /// </summary>
        private byte[] DynamicAttributes(VltParameter p)
        {
            if (p == null)
            {
                return Concat(new[] { (byte)ParameterError.InvalidPnu, (byte)ParameterAccess.AtNoAccess }, I32(0), I32(0), new byte[1]);
            }

            var size = Math.Max(4, FcTypeConverter.GetSize((ushort)p.Type));
            var min = new byte[size];
            var max = new byte[size];
            I32(p.Min).CopyTo(min, 0);
            I32(p.Max).CopyTo(max, 0);
            var access = p.Protected && !_drive.PasswordEntered ? ParameterAccess.PasswordSettingLcpReadOnly : p.Access;
            return Concat(new[] { (byte)ParameterError.NoError, (byte)access }, min, max,
                new[] { (byte)p.Unit.Length }, Encoding.Unicode.GetBytes(p.Unit));
        }

        private static byte[] ChoiceVisibility(VltParameter p)
        {
            if (p?.Choices == null)
            {
                return new[] { (byte)ParameterError.DescriptionElementNotAvailable };
            }

            var bitmap = new byte[(p.Choices.Length + 7) / 8];
            for (var i = 0; i < p.Choices.Length; i++)
            {
                bitmap[i / 8] |= (byte)(0x80 >> (i % 8));
            }
            return Concat(new[] { (byte)ParameterError.NoError, (byte)p.Choices.Length }, bitmap);
        }

        private static byte[] Indices(VltParameter p)
        {
            if (p == null)
            {
                return new[] { (byte)ParameterError.InvalidPnu };
            }

            var bitmap = Enumerable.Repeat((byte)0xFF, (p.ArrayLength + 7) / 8).ToArray();
            return Concat(new[] { (byte)ParameterError.NoError, p.ArrayLength }, bitmap);
        }

        private static byte[] TextIds(VltParameter p)
        {
            return p == null
                ? new[] { (byte)ParameterError.InvalidPnu }
                : Concat(new[] { (byte)ParameterError.NoError }, U16(p.TextId), U16(p.HelpId));
        }

        private static byte[] Texts(VltParameter p)
        {
            if (p == null)
            {
                return new[] { (byte)ParameterError.InvalidPnu };
            }

            var text = DriveTexts.Drive[p.TextId][0];
            var help = DriveTexts.Drive[p.HelpId][0];
            return Concat(new[] { (byte)ParameterError.NoError, (byte)text.Length }, Encoding.Unicode.GetBytes(text),
                U16((ushort)help.Length), Encoding.Unicode.GetBytes(help));
        }

        private static byte[] Language(byte number, string name)
        {
            return Concat(new[] { number, (byte)name.Length }, Encoding.Unicode.GetBytes(name));
        }

        private DDCPTelegram GetRestoreList(DDCPTelegram request, LcpRestoreListType type)
        {
            var numbers = _drive.Parameters.Values
                .Where(p => p.InRestoreList && (type != LcpRestoreListType.OnlyPowerSizeIndependent || p.PowerSizeIndependent)
                                            && type != LcpRestoreListType.OnlyMCB15XSafety)
                .Select(p => p.Number).ToList();
            return Answer(request, 0, Concat(U16((ushort)numbers.Count), Concat(numbers.Select(U16).ToArray())));
        }

        #endregion

        #region Parameter values

        private DDCPTelegram ReadParameterValues(DDCPTelegram request, byte[] data)
        {
            var items = new List<byte[]>();
            for (var i = 0; i < request.TypeHeader; i++)
            {
                var reference = new ParameterReference(data, i * ParameterReference.Size, true);
                _drive.Parameters.TryGetValue(reference.ParameterOrMenuNumber, out var p);
                if (p == null || reference.ParameterIndex >= p.ArrayLength)
                {
                    var error = p == null ? ParameterError.InvalidPnu : ParameterError.InvalidSubindex;
                    items.Add(new byte[] { 0, (byte)error, 0 });
                    continue;
                }

                var value = p.IsString ? Encoding.UTF8.GetBytes(p.Texts?[reference.ParameterIndex] ?? p.Text) : Encode(p, ValueOf(p, reference.ParameterIndex));
                items.Add(Concat(new[] { (byte)value.Length, (byte)ParameterError.NoError, (byte)p.Type }, value));
            }
            return Answer(request, request.TypeHeader, Concat(items.ToArray()));
        }

        private int ValueOf(VltParameter p, int index)
        {
            // The read-outs follow the actual speed (thousandths of a Hz): frequency in tenths of a Hz,
            // speed of a 4-pole motor in RPM, and a load current and power while it turns.
            var running = _drive.ActualSpeed != 0;
            switch (p.Number)
            {
                case 1613:
                    return _drive.ActualSpeed / 100;
                case 1617:
                    return _drive.ActualSpeed * 30 / 1000;
                case 1614:
                    // Parameters 1614 and 1610 read a fixed 1250 and 550 whenever the speed is not
                    // zero, and 0 at standstill, whatever the speed or load; a real drive reports
                    // the current and power it measures on the motor.
                    return running ? 1250 : 0;
                case 1610:
                    return running ? 550 : 0;
                default:
                    return p.Values[index];
            }
        }

        private static byte[] Encode(VltParameter p, int value)
        {
            var size = FcTypeConverter.GetSize((ushort)p.Type);
            return I32(value).Take(size).ToArray();
        }

        private DDCPTelegram WriteParameterValue(DDCPTelegram request, byte[] data)
        {
            var reference = new ParameterReference(data, 0, true);
            _drive.Parameters.TryGetValue(reference.ParameterOrMenuNumber, out var p);
            ParameterError result;
            if (p == null)
            {
                result = ParameterError.InvalidPnu;
            }
            else if (p.IsString)
            {
                result = _drive.Write(p.Number, reference.ParameterIndex, 0, CustomBitConverter.ToString(data, ParameterReference.Size));
            }
            else if (data.Length - ParameterReference.Size != FcTypeConverter.GetSize((ushort)p.Type))
            {
                result = ParameterError.WrongDataType;
            }
            else
            {
                var value = Convert.ToInt32(FcTypeConverter.GetValue(data, ParameterReference.Size, (ushort)p.Type, true));
                result = _drive.Write(p.Number, reference.ParameterIndex, value, null);
            }
            return Answer(request, 0, new[] { (byte)result });
        }

        #endregion

        #region Control and alarms

        /// <summary>
        /// The hand-on reference must lie within the minimum and maximum reference (3-02, 3-03).
        /// </summary>
        private DDCPTelegram SetHandOnReference(DDCPTelegram request, int reference)
        {
            var accepted = reference >= _drive.Parameters[302].Values[0] && reference <= _drive.Parameters[303].Values[0];
            if (accepted)
            {
                _drive.LocalReference = reference;
            }
            return Answer(request, 0, new[] { (byte)(accepted ? 1 : 0) });
        }

        private DDCPTelegram GetStatusLine(DDCPTelegram request)
        {
            var line1 = _drive.Mode == VltDrive.ControlMode.Hand ? 6000 : _drive.Mode == VltDrive.ControlMode.Auto ? 6002 : 6001;
            var line2 = _drive.ActualSpeed != 0 ? 6010 : 6011;
            var line3 = _drive.Mode == VltDrive.ControlMode.Auto ? 6021 : 6020;
            var alarm = _drive.TripLocks.Concat(_drive.Trips).Select(n => "Alarm " + n)
                .Concat(_drive.Warnings.Select(n => "Warning " + n)).FirstOrDefault() ?? "";
            return Answer(request, (byte)alarm.Length,
                Concat(U16((ushort)line1), U16((ushort)line2), U16((ushort)line3), Encoding.Unicode.GetBytes(alarm)));
        }

        private DDCPTelegram GetAlarmTexts(DDCPTelegram request)
        {
            var descriptions = _drive.AlarmTexts.Select(a => Concat(U16(a.Key), U16(a.Value), U16((ushort)(a.Value + 1))));
            return Answer(request, 0, Concat(new byte[] { 0, (byte)_drive.AlarmTexts.Count }, Concat(descriptions.ToArray())));
        }

        /// <summary>
        /// Counts go into one word (trip locks bits 11-15, trips 6-10, warnings 1-5, bit 0 the
        /// direction), then the alarm numbers of each kind.
        /// </summary>
        private DDCPTelegram GetActiveAlarms(DDCPTelegram request)
        {
            var counts = _drive.TripLocks.Count << 11 | _drive.Trips.Count << 6 | _drive.Warnings.Count << 1;
            var numbers = _drive.TripLocks.Concat(_drive.Trips).Concat(_drive.Warnings).Select(U16).ToArray();
            return Answer(request, 0, Concat(U16((ushort)counts), Concat(numbers)));
        }

        /// <summary>
        /// Five quantity descriptions (text id, help id, metadata whose low bits give the unit length
        /// and decimals, unit), then 50 slow and 50 fast samples for each of the two newest alarms.
        /// </summary>
        private DDCPTelegram GetAlarmLog(DDCPTelegram request)
        {
            var descriptions = new[] { (5000, "%"), (5002, "Hz"), (5004, "A"), (5006, "V"), (5008, "V") }
                .Select(d => Concat(U16((ushort)d.Item1), U16((ushort)(d.Item1 + 1)), new[] { (byte)d.Item2.Length }, Encoding.ASCII.GetBytes(d.Item2)))
                .ToArray();
            var samples = new List<byte[]>();
            for (var alarm = 0; alarm < 2; alarm++)
            {
                for (var i = 0; i < 100; i++)
                {
                    // Every sample repeats the same fixed values, and only the second value
                    // changes between the two alarms (4500 for the first, 3500 for the second); a
                    // real drive's alarm log holds the values it recorded around each alarm.
                    samples.Add(Concat(U16(500), U16((ushort)(4500 - alarm * 1000)), I32(123), U16(3800), U16(5600)));
                }
            }
            return Answer(request, (byte)descriptions.Length, Concat(Concat(descriptions), Concat(samples.ToArray())));
        }

        #endregion

        #region Wizard and file transfer

        private DDCPTelegram StartStopWizard(DDCPTelegram request, bool start)
        {
            if (!start)
            {
                _drive.WizardRunning = false;
                return Answer(request, 0, new[] { (byte)Reply.Ack });
            }
            if (_drive.WizardRunning)
            {
                return Answer(request, 0, new[] { (byte)Reply.Nack, (byte)WizardStatus.WizardErrorRunning });
            }

            _drive.WizardRunning = true;
            _drive.WizardPage = 0;
            return Answer(request, 0, Concat(new[] { (byte)Reply.Ack }, U16(7000), U16(7001)));
        }

        private DDCPTelegram InitiateFileTransfer(DDCPTelegram request, FileType type)
        {
            if (type != FileType.FiletypeWizard || !_drive.WizardRunning)
            {
                return Answer(request, (byte)Reply.Nack, new byte[0]);
            }

            _file = WizardFileWriter.Write();
            _filePosition = 0;
            return SendChunk(request);
        }

        /// <summary>
        /// Ack moves on to the next chunk, Nack sends the same chunk again; past the end the answer
        /// is an empty end-of-transfer.
        /// </summary>
        private DDCPTelegram PollFileTransfer(DDCPTelegram request, Acknowledge acknowledge)
        {
            if (_file == null)
            {
                return Answer(request, (byte)Reply.Eot, new byte[0]);
            }
            if (acknowledge == Acknowledge.Ack)
            {
                _filePosition += _fileChunk;
            }
            return SendChunk(request);
        }

        private DDCPTelegram SendChunk(DDCPTelegram request)
        {
            _fileChunk = Math.Min(FileChunkSize, _file.Length - _filePosition);
            if (_fileChunk <= 0)
            {
                _fileChunk = 0;
                return Answer(request, (byte)Reply.Eot, new byte[0]);
            }
            return Answer(request, (byte)Reply.Ack, _file.Skip(_filePosition).Take(_fileChunk).ToArray());
        }

        private DDCPTelegram DescribeWizardPage(DDCPTelegram request)
        {
            if (!_drive.WizardRunning)
            {
                return Answer(request, 0, new[] { (byte)ParameterError.DdcpWizardNotRunning });
            }

            const byte runningMainWizard = 0x03;
            var page = _drive.WizardPages[_drive.WizardPage];
            if (page.ScreenType == 0)
            {
                return Answer(request, 0, Concat(new byte[] { runningMainWizard, page.ScreenType, 0 }, U16(page.TextId), U16(page.HelpId)));
            }
            return Answer(request, 0, Concat(new[] { runningMainWizard, page.ScreenType }, Concat(page.Elements.Select(Describe).ToArray())));
        }

        /// <summary>
        /// Every element carries its own text and help id (description bit 1).
        /// </summary>
        private byte[] Describe(VltWizardElement e)
        {
            const byte driveParameter = 0x01, textOverride = 0x02, choiceList = 0x10;
            if (e.DriveParameter != 0)
            {
                return Concat(I32(_drive.Parameters[e.DriveParameter].Values[0]), new[] { (byte)(driveParameter | textOverride) },
                    U16(e.TextId), U16(e.HelpId), U16(e.DriveParameter));
            }
            if (e.Choices != null)
            {
                return Concat(I32(e.Value), new[] { (byte)(choiceList | textOverride) }, U16(e.TextId), U16(e.HelpId),
                    new[] { (byte)e.Choices.Length }, Concat(e.Choices.Select(c => Concat(I32(c[0]), U16((ushort)c[1]))).ToArray()));
            }
            return Concat(I32(e.Value), new[] { textOverride }, U16(e.TextId), U16(e.HelpId),
                I32(e.Min), I32(e.Max), I32(e.Scale), U16(e.UnitTextId));
        }

        /// <summary>
        /// Down, Right and OK go to the next page (OK or Right on the last page ends the wizard), Up
        /// to the previous, Cancel ends the wizard; anything else is rejected.
        /// </summary>
        private DDCPTelegram GotoNextWizardScreen(DDCPTelegram request, Keys keys)
        {
            var last = _drive.WizardPages.Count - 1;
            var handled = _drive.WizardRunning;
            if (handled)
            {
                switch (keys)
                {
                    case Keys.DownKeyboardBit when _drive.WizardPage < last:
                    case Keys.OkKeyboardBit when _drive.WizardPage < last:
                    case Keys.RightKeyboardBit when _drive.WizardPage < last:
                        _drive.WizardPage++;
                        break;
                    case Keys.OkKeyboardBit:
                    case Keys.RightKeyboardBit:
                    case Keys.CancelKeyboardBit:
                        _drive.WizardRunning = false;
                        break;
                    case Keys.UpKeyboardBit when _drive.WizardPage > 0:
                        _drive.WizardPage--;
                        break;
                    default:
                        handled = false;
                        break;
                }
            }
            return Answer(request, 0, new[] { (byte)(handled ? KeyPressStatus.KeyPressHandled : KeyPressStatus.Rejected) });
        }

        /// <summary>
        /// Type header: element number on the page, from 1. Data: a new value (4 bytes, then an
        /// optional 2-byte index) to change it, or none (or the index alone) to read it.
        /// </summary>
        private DDCPTelegram ChangeWizardParameter(DDCPTelegram request, byte[] data)
        {
            var page = _drive.WizardRunning ? _drive.WizardPages[_drive.WizardPage] : null;
            if (page == null)
            {
                return Answer(request, 0, new[] { (byte)ParameterError.DdcpWizardNotRunning });
            }
            if (request.TypeHeader < 1 || request.TypeHeader > page.Elements.Count)
            {
                return Answer(request, 0, new[] { (byte)ParameterError.InvalidPnu });
            }

            var e = page.Elements[request.TypeHeader - 1];
            var result = ParameterError.NoError;
            if (data.Length >= 4)
            {
                var value = data.ToInt32(0, true);
                if (e.DriveParameter != 0)
                {
                    result = _drive.Write(e.DriveParameter, 0, value, null);
                }
                else if (e.Choices != null ? e.Choices.Any(c => c[0] == value) : value >= e.Min && value <= e.Max)
                {
                    e.Value = value;
                }
                else
                {
                    result = ParameterError.ExceedLimits;
                }
            }
            if (result != ParameterError.NoError)
            {
                return Answer(request, 0, new[] { (byte)result });
            }
            var current = e.DriveParameter != 0 ? _drive.Parameters[e.DriveParameter].Values[0] : e.Value;
            return Answer(request, 0, Concat(new[] { (byte)ParameterError.NoError }, I32(current)));
        }

        #endregion

        #region Encoding helpers

        /// <summary>
        /// A reply echoes the request id and message type; the CRC covers the data.
        /// </summary>
        private static DDCPTelegram Answer(DDCPTelegram request, byte typeHeader, byte[] data)
        {
            var reply = new DDCPTelegram(new byte[6 + data.Length]) { Length = (ushort)(6 + data.Length) };
            reply.RequestId = request.RequestId;
            reply.MessageType = request.MessageType;
            reply.TypeHeader = typeHeader;
            reply.MessageData = data;
            reply.Crc = reply.CalculateCrc();
            return reply;
        }

        /// <summary>
        /// Answers each parameter number of a request (numbers every stride bytes) and joins the answers.
        /// </summary>
        private byte[] PerNumber(byte[] data, int stride, Func<VltParameter, byte[]> answer)
        {
            var answers = new List<byte[]>();
            for (var i = 0; i + 2 <= data.Length; i += stride)
            {
                _drive.Parameters.TryGetValue(data.ToUInt16(i, true), out var p);
                answers.Add(answer(p));
            }
            return Concat(answers.ToArray());
        }

        private static byte[] U16(ushort value) => CustomBitConverter.GetBytes(value, true);

        private static byte[] I32(int value) => CustomBitConverter.GetBytes(value, true);

        private static byte[] Concat(params byte[][] parts) => CustomBitConverter.Combine(parts);

        #endregion
    }
}
