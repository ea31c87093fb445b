/*
 * Maps a binary safety configuration image onto typed properties that read and write bytes in
 * place. Each class derives from DataPointerBase and addresses its fields at fixed distances from
 * its own Offset in the array ar. Composite classes such as ConfigurationParameter and
 * ContainerData build their children over that same ar, at the parent Offset plus a constant, so a
 * write through a child changes the parent's bytes. When no array is passed, a class allocates one
 * of its own Size and starts at 0. With initDefaults, children receive the flag in their
 * constructors, and the parent then writes the fields that no child defaulted.
 */
namespace GARDEZO.Safety.Container
{
    using System;
    using GARDEZO.Common.Utils.Conversion;
    /// <summary>
    /// Packs eleven acknowledge flags into one 16-bit word at Offset, bits 0 to 10. Every flag read
    /// or write goes through Value, so a setter rereads the whole word, changes one bit and writes
    /// the word back.
    /// </summary>
    public class AcknowledgeMode : GARDEZO.Common.Utils.Base.DataPointerBase, GARDEZO.Core.Safety.Container.IAcknowledgeMode
    {
        /// <summary>
        /// Bytes taken by the word; also the length of the private array made when data is null.
        /// </summary>
        internal const int Size = 2;

        /// <summary>
        /// Exposes the resolved start position. When data is null the base receives 0 instead of
        /// the given offset, so new AcknowledgeMode(null, false, 5) starts at 0.
        /// </summary>
        internal int OffsetForTest
        {
            get
            {
                return Offset;
            }
        }

        /// <summary>
        /// The null test on data picks both the array and the offset: a caller's offset only counts
        /// when the caller's array is given.
        /// </summary>
        public AcknowledgeMode(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false) : base(data ?? new byte[2], data == null ? 0 : offset, isLittleEndian)
        {
            if (initDefaults)
            {
                // 0x7FF is binary 111 1111 1111, which is bits 0 through 10, so every flag below
                // reads true and bits 11 to 15 stay clear.
                Value = 0x7FF;
            }
        }

        /// <summary>
        /// Bit numbers in GetBool and SetBool refer to this decoded word, not to a single byte in
        /// ar.
        /// </summary>
        ushort Value
        {
            get
            {
                return CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian);
            }
        }

        /// <summary>
        /// Bit 0. The flags that follow take the next bits in declaration order, up to SDI at bit
        /// 10.
        /// </summary>
        public bool Start
        {
            get
            {
                return GetBool(0);
            }
            set
            {
                SetBool(value, 0);
            }
        }

        public bool STO
        {
            get
            {
                return GetBool(1);
            }
            set
            {
                SetBool(value, 1);
            }
        }

        public bool SS1
        {
            get
            {
                return GetBool(2);
            }
            set
            {
                SetBool(value, 2);
            }
        }

        public bool SS2
        {
            get
            {
                return GetBool(3);
            }
            set
            {
                SetBool(value, 3);
            }
        }

        public bool SQS
        {
            get
            {
                return GetBool(4);
            }
            set
            {
                SetBool(value, 4);
            }
        }

        public bool SLS
        {
            get
            {
                return GetBool(5);
            }
            set
            {
                SetBool(value, 5);
            }
        }

        public bool SSR
        {
            get
            {
                return GetBool(6);
            }
            set
            {
                SetBool(value, 6);
            }
        }

        public bool SMS
        {
            get
            {
                return GetBool(7);
            }
            set
            {
                SetBool(value, 7);
            }
        }

        public bool SSM
        {
            get
            {
                return GetBool(8);
            }
            set
            {
                SetBool(value, 8);
            }
        }

        public bool SAR
        {
            get
            {
                return GetBool(9);
            }
            set
            {
                SetBool(value, 9);
            }
        }

        public bool SDI
        {
            get
            {
                return GetBool(10);
            }
            set
            {
                SetBool(value, 10);
            }
        }

        /// <summary>
        /// Read-modify-write of Value. For number 3 the mask is 0x0008: setting ORs it in, while
        /// clearing ANDs with ~0x0008, which the ushort cast cuts to 0xFFF7, so the other bits of
        /// the word survive.
        /// </summary>
        void SetBool(bool value, int number)
        {
            if (value)
            {
                Value |= (ushort)(1 << number);
            }
            else
            {
                Value &= (ushort)~(1 << number);
            }
        }

        /// <summary>
        /// Tests one bit of the decoded word. The flags here use numbers 0 to 10; numbers 16 to 31
        /// read false, because the ushort has no such bits.
        /// </summary>
        bool GetBool(int number)
        {
            return (Value & (1 << number)) != 0;
        }
    }
}
namespace GARDEZO.Safety.Container
{
    using System;
    using GARDEZO.Core.Safety.Container;
    using GARDEZO.Common.Utils.Base;
    using GARDEZO.Common.Utils.Conversion;
    /// <summary>
    /// Fixed 110-byte layout: header bytes 0 to 3, then child blocks at the constants below, all
    /// built on the same array. Each constant is relative to this object's Offset, and the gap to
    /// the next constant is the block's length. For example, the encoder block has 24 − 15 = 9
    /// bytes, which matches EncoderParameter.Size.
    /// </summary>
    public class ConfigurationParameter : DataPointerBase, IConfigurationParameter
    {
        /// <summary>
        /// FParameter runs from 4 up to the encoder block at 15, so it gets 11 bytes here.
        /// </summary>
        const int FParameterOffset = 4;
        const int EncoderParameterOffset = 15;
        const int EstimatedSpeedParameterOffset = 24;
        /// <summary>
        /// Four two-byte DinMode entries at 48 to 55.
        /// </summary>
        const int InputModeOffset = 48;
        /// <summary>
        /// Four UWAB entries spaced 4 bytes apart at 56 to 71. The on-off table follows at 72 and
        /// ends before 88.
        /// </summary>
        const int InputDebFilterTimeOffOnOffset = 56;
        const int InputDebFilterTimeOnOffOffset = 72;
        /// <summary>
        /// Four ushorts at 88 to 95, read by InputDiscrepancyTime1 to InputDiscrepancyTime4.
        /// </summary>
        const int InputDiscrepancyTimeOffset = 88;
        /// <summary>
        /// Two DoutMode entries and one StoMode, spaced 2 bytes apart, at 96 to 101.
        /// </summary>
        const int OutputModeOffset = 96;
        /// <summary>
        /// The pulse width UBAB at 102 and the pulse period UWAB at 104 leave two bytes for the
        /// width block.
        /// </summary>
        const int TestOutputTestPulseWidthOffset = 102;
        const int TestOutputTestPulsePeriodOffset = 104;

        /// <summary>
        /// Whole layout length. A caller's array is expected to reach Offset + Size so that every
        /// view here stays inside it.
        /// </summary>
        internal const int Size = 110;

        public ConfigurationParameter(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false) : base(data ?? new byte[110], data == null ? 0 : offset, isLittleEndian)
        {
            // Children are built before the defaults block because that block writes through
            // InputDebFilterTimeOffOn, TestOutputTestPulseWidth and the other views, which are
            // null until assigned here.
            FPar = new FParameter(ar, initDefaults, Offset + FParameterOffset, isLittleEndian);
            EncPar = new EncoderParameter(ar, initDefaults, Offset + EncoderParameterOffset, isLittleEndian);
            EsPar = new EstimatedSpeedParameter(ar, initDefaults, Offset + EstimatedSpeedParameterOffset, isLittleEndian);
            // Entry i sits at InputModeOffset + 2 × i, so the fourth DinMode is at 48 + 6 = 54.
            InputMode = new IInputMode[]
            {
                new DinMode(ar, initDefaults, Offset + InputModeOffset, isLittleEndian),
                new DinMode(ar, initDefaults, Offset + InputModeOffset + 2, isLittleEndian),
                new DinMode(ar, initDefaults, Offset + InputModeOffset + 4, isLittleEndian),
                new DinMode(ar, initDefaults, Offset + InputModeOffset + 6, isLittleEndian)
            };
            // UWAB views take no initDefaults argument, so their values are set in the defaults
            // block below.
            InputDebFilterTimeOffOn = new IUWAB[]
            {
                new UWAB(ar,  Offset + InputDebFilterTimeOffOnOffset, isLittleEndian),
                new UWAB(ar,  Offset + InputDebFilterTimeOffOnOffset + 4, isLittleEndian),
                new UWAB(ar,  Offset + InputDebFilterTimeOffOnOffset + 8, isLittleEndian),
                new UWAB(ar,  Offset + InputDebFilterTimeOffOnOffset + 12, isLittleEndian)
            };
            InputDebFilterTimeOnOff = new IUWAB[]
            {
                new UWAB(ar,  Offset + InputDebFilterTimeOnOffOffset, isLittleEndian),
                new UWAB(ar,  Offset + InputDebFilterTimeOnOffOffset + 4, isLittleEndian),
                new UWAB(ar,  Offset + InputDebFilterTimeOnOffOffset + 8, isLittleEndian),
                new UWAB(ar,  Offset + InputDebFilterTimeOnOffOffset + 12, isLittleEndian)
            };
            // The third entry is a StoMode, not a DoutMode, though it keeps the two-byte spacing.
            // Code indexing OutputMode gets a different concrete type at index 2.
            OutputMode = new IOutputMode[]
            {
                new DoutMode(ar, initDefaults, Offset + OutputModeOffset, isLittleEndian),
                new DoutMode(ar, initDefaults, Offset + OutputModeOffset + 2, isLittleEndian),
                new StoMode(ar, initDefaults, Offset + OutputModeOffset + 4, isLittleEndian)
            };
            // Neither test-output view takes initDefaults; both get their defaults below.
            TestOutputTestPulseWidth = new UBAB(ar,  Offset + TestOutputTestPulseWidthOffset, isLittleEndian);
            TestOutputTestPulsePeriod = new UWAB(ar,  Offset + TestOutputTestPulsePeriodOffset, isLittleEndian);

            // Writes only this class's own words and the views built without initDefaults.
            // OperatingPlcInSystem and ServerType keep the array's bytes, which are 0 in a new
            // array.
            if (initDefaults)
            {
                UsedSafetyTelegram = 30;
                InputDebFilterTimeOffOn[0].A = 50;
                InputDebFilterTimeOffOn[0].B = 50;
                InputDebFilterTimeOffOn[1].A = 50;
                InputDebFilterTimeOffOn[1].B = 50;
                InputDebFilterTimeOffOn[2].A = 50;
                InputDebFilterTimeOffOn[2].B = 50;
                InputDebFilterTimeOffOn[3].A = 50;
                InputDebFilterTimeOffOn[3].B = 50;
                InputDebFilterTimeOnOff[0].A = 4;
                InputDebFilterTimeOnOff[0].B = 4;
                InputDebFilterTimeOnOff[1].A = 4;
                InputDebFilterTimeOnOff[1].B = 4;
                InputDebFilterTimeOnOff[2].A = 4;
                InputDebFilterTimeOnOff[2].B = 4;
                InputDebFilterTimeOnOff[3].A = 4;
                InputDebFilterTimeOnOff[3].B = 4;
                InputDiscrepancyTime1 = 500;
                InputDiscrepancyTime2 = 500;
                InputDiscrepancyTime3 = 500;
                InputDiscrepancyTime4 = 500;
                TestOutputTestPulseWidth.A = 2;
                TestOutputTestPulseWidth.B = 2;
                TestOutputTestPulsePeriod.A = 200;
                TestOutputTestPulsePeriod.B = 200;
            }
        }

        /// <summary>
        /// Header byte 0, read and written in place in ar.
        /// </summary>
        public byte OperatingPlcInSystem
        {
            get
            {
                return CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian);
            }
        }
        
        public byte ServerType
        {
            get
            {
                return CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 1, value, IsLittleEndian);
            }
        }
        
        /// <summary>
        /// Word at bytes 2 to 3, between ServerType and the FPar block at 4.
        /// </summary>
        public ushort UsedSafetyTelegram
        {
            get
            {
                return CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian);
            }
        }
        
        /// <summary>
        /// Assigned once in the constructor. The views point into ar, so reads through them see
        /// later writes to those bytes.
        /// </summary>
        public IFParameter FPar { get; private set; }
        public IEncoderParameter EncPar { get; private set; }
        public IEstimatedSpeedParameter EsPar { get; private set; }
        public IInputMode[] InputMode { get; private set; }
        public IUWAB[] InputDebFilterTimeOffOn { get; private set; }
        public IUWAB[] InputDebFilterTimeOnOff { get; private set; }
        
        /// <summary>
        /// Discrepancy times are plain ushorts at 88 + 2 × (n − 1), so InputDiscrepancyTime3 is at
        /// 92. They are not UWAB views, so they have no A and B channel values.
        /// </summary>
        public ushort InputDiscrepancyTime1
        {
            get
            {
                return CustomBitConverter.ToUInt16(ar, Offset + InputDiscrepancyTimeOffset, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + InputDiscrepancyTimeOffset, value, IsLittleEndian);
            }
        }
        
        public ushort InputDiscrepancyTime2
        {
            get
            {
                return CustomBitConverter.ToUInt16(ar, Offset + InputDiscrepancyTimeOffset + 2, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + InputDiscrepancyTimeOffset + 2, value, IsLittleEndian);
            }
        }

        public ushort InputDiscrepancyTime3
        {
            get
            {
                return CustomBitConverter.ToUInt16(ar, Offset + InputDiscrepancyTimeOffset + 4, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + InputDiscrepancyTimeOffset + 4, value, IsLittleEndian);
            }
        }

        public ushort InputDiscrepancyTime4
        {
            get
            {
                return CustomBitConverter.ToUInt16(ar, Offset + InputDiscrepancyTimeOffset + 6, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + InputDiscrepancyTimeOffset + 6, value, IsLittleEndian);
            }
        }
        
        public IOutputMode[] OutputMode { get; private set; }
        public IUBAB TestOutputTestPulseWidth { get; private set; }
        public IUWAB TestOutputTestPulsePeriod { get; private set; }
    }
}
namespace GARDEZO.Safety.Container
{
    using System;
    using GARDEZO.Core.Safety.Container;
    using GARDEZO.Common.Utils.Base;
    using GARDEZO.Common.Utils.Conversion;
    using GARDEZO.Safety.Container.Functions;
    using GARDEZO.Core.Safety.Container.Functions;
    /// <summary>
    /// Splits a 234-byte block into fourteen consecutive function blocks. Each is a view over the
    /// same ar at Offset plus its constant, so editing a block through sto or sls edits this
    /// object's bytes.
    /// </summary>
    public class ContainerData : DataPointerBase, IContainerData
    {
        IGlobalParameter global;
        ISTO sto;
        ISS1 ss1;
        ISS2 ss2;
        ISOS sos;
        ISBC sbc;
        ISQS sqs;
        ISSR ssr;
        ISLS sls;
        ISDI sdi;
        ISAR sar;
        ISSM ssm;
        ISMS sms;
        IOutput outputConfig;

        /// <summary>
        /// Each block ends where the next begins: GlobalParameter takes 50 bytes, Sto 54 − 50 = 4,
        /// Sqs 114 − 90 = 24, and Output runs from 210 to Size, 24 bytes.
        /// </summary>
        const int GlobalOffset = 0;
        const int StoOffset = 50;
        const int Ss1Offset = 54;
        const int Ss2Offset = 66;
        const int SosOffset = 78;
        const int SbcOffset = 82;
        const int SqsOffset = 90;
        const int SsrOffset = 114;
        const int SlsOffset = 134;
        const int SdiOffset = 158;
        const int SarOffset = 174;
        const int SsmOffset = 186;
        const int SmsOffset = 198;
        const int OutputOffset = 210;

        internal const int Size = 234;

        /// <summary>
        /// Unlike ConfigurationParameter, this class writes no fields itself; defaults come only
        /// from the blocks, each of which receives initDefaults.
        /// </summary>
        public ContainerData(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false) : base(data ?? new byte[234], data == null ? 0 : offset, isLittleEndian)
        {
            global = new GlobalParameter(ar, initDefaults, Offset + GlobalOffset, IsLittleEndian);
            sto = new Sto(ar, initDefaults, Offset + StoOffset, IsLittleEndian);
            ss1 = new Ss1(ar, initDefaults, Offset + Ss1Offset, IsLittleEndian);
            ss2 = new Ss2(ar, initDefaults, Offset + Ss2Offset, IsLittleEndian);
            sos = new Sos(ar, initDefaults, Offset + SosOffset, IsLittleEndian);
            sbc = new Sbc(ar, initDefaults, Offset + SbcOffset, IsLittleEndian);
            sqs = new Sqs(ar, initDefaults, Offset + SqsOffset, IsLittleEndian);
            ssr = new Ssr(ar, initDefaults, Offset + SsrOffset, IsLittleEndian);
            sls = new Sls(ar,  initDefaults, Offset + SlsOffset, IsLittleEndian);
            sdi = new Sdi(ar,initDefaults, Offset + SdiOffset, IsLittleEndian);
            sar = new Sar(ar,initDefaults, Offset + SarOffset, IsLittleEndian);
            ssm = new Functions.Ssm(ar,initDefaults, Offset + SsmOffset, IsLittleEndian);
            sms = new Sms(ar,initDefaults, Offset + SmsOffset, IsLittleEndian);
            outputConfig = new Functions.Output(ar,initDefaults, Offset + OutputOffset, IsLittleEndian);
        }

        /// <summary>
        /// Getters return the views built in the constructor; data changes happen through those
        /// views in ar.
        /// </summary>
        public IGlobalParameter Global { get { return global; } }
        public ISTO Sto { get { return sto; } }
        public ISS1 Ss1 { get { return ss1; } }
        public ISS2 Ss2 { get { return ss2; } }
        public ISOS Sos { get { return sos; } }
        public ISBC Sbc { get { return sbc; } }
        public ISQS Sqs { get { return sqs; } }
        public ISSR Ssr { get { return ssr; } }
        public ISLS Sls { get { return sls; } }
        public ISDI Sdi { get { return sdi; } }
        public ISAR Sar { get { return sar; } }
        public ISSM Ssm { get { return ssm; } }
        public ISMS Sms { get { return sms; } }
        public IOutput OutputConfig { get { return outputConfig; } }
    }
}
namespace GARDEZO.Safety.Container
{
    using System;
    using GARDEZO.Core.Safety.Container;
    using GARDEZO.Common.Utils.Base;
    using GARDEZO.Common.Utils.Conversion;
    /// <summary>
    /// 124-byte header with these relative offsets: two size words at 0 and 2, an 8-byte type code
    /// at 4, 4 version bytes at 12, three 32-byte names at 16, 48 and 80, a 64-bit time stamp at
    /// 112 and a seal byte at 120.
    /// </summary>
    public class ContainerMetaData : DataPointerBase, IContainerMetaData
    {
        /// <summary>
        /// Seal marker. Any other byte value, including 0, makes IsSealed read false.
        /// </summary>
        const byte ContainerVerified = 0x27; //39

        internal const int Size = 124;

        internal int OffsetForTest
        {
            get
            {
                return Offset;
            }
        }

        public ContainerMetaData(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false) : base(data ?? new byte[124], data == null ? 0 : offset, isLittleEndian)
        {
            if (initDefaults)
            {
                // Defaults write only the fields listed here. ProjectName, OperatorName and
                // CompanyName keep the array's bytes, all zero in a new array.
                SizeOfConfData = 0x01F0;
                SizeOfConfData2 = 0x0340;
                TypeCode = "FVSE01";
                VersionCode = DefaultValues.VersionCodeDefault;
                // The value is given in Unix seconds and turned into a DateTime. The TimeStamp
                // setter then stores it again as a 64-bit Unix value.
                TimeStamp = TimeConverter.ConvertUnixTimeUInt32ToDateTime(1420070400);   //2015-01-01
                IsSealed = false;
            }
        }

        public ushort SizeOfConfData
        {
            get
            {
                return CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian);
            }
        }
        
        public ushort SizeOfConfData2
        {
            get
            {
                return CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian);
            }
        }
        
        /// <summary>
        /// Text field of 8 bytes at relative 4 to 11. Unlike the numeric fields, it is read and
        /// written without the byte-order flag.
        /// </summary>
        public string TypeCode
        {
            get
            {
                return CustomBitConverter.ToString(ar, Offset + 4, 8);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 4, value, 8, true);
            }
        }

        /// <summary>
        /// Raw four bytes at 12 to 15. Version interprets them, and byte 1 is carried through
        /// unchanged.
        /// </summary>
        internal byte[] VersionCode
        {
            get
            {
                return CustomBitConverter.ToByteArray(ar, Offset + 4 + 8, 4);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 4 + 8, value, 0, 4);
            }
        }

        /// <summary>
        /// Byte order is not major-minor-build: byte 0 is Major, byte 3 is Minor and byte 2 is
        /// Build. Bytes {1, x, 5, 3} read as 1.3.5, and setting 1.3.5 writes {1, old byte 1, 5, 3}.
        /// Revision is neither read nor stored.
        /// </summary>
        public Version Version
        {
            get
            {
                return new Version(VersionCode[0], VersionCode[3], VersionCode[2]);
            }
            set
            {
                // Convert.ToByte throws OverflowException for a component above 255 or below 0,
                // such as Build −1 on a Version made from two parts. The array is built before
                // VersionCode is assigned, so nothing is written in that case.
                VersionCode = new byte[] { Convert.ToByte(value.Major), VersionCode[1], Convert.ToByte(value.Build), Convert.ToByte(value.Minor) };
            }
        }
        
        /// <summary>
        /// Three 32-byte text fields lie back to back: project at 16, operator at 48, company at
        /// 80.
        /// </summary>
        public string ProjectName
        {
            get
            {
                return CustomBitConverter.ToString(ar, Offset + 4 + 8 + 4, 32);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 4 + 8 + 4, value, 32, true);
            }
        }
        
        public string OperatorName
        {
            get
            {
                return CustomBitConverter.ToString(ar, Offset + 4 + 8 + 4 + 32, 32);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 4 + 8 + 4 + 32, value, 32, true);
            }
        }
        
        public string CompanyName
        {
            get
            {
                return CustomBitConverter.ToString(ar, Offset + 4 + 8 + 4 + 64, 32);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 4 + 8 + 4 + 64, value, 32, true);
            }
        }
        
        /// <summary>
        /// Eight bytes at 112 to 119 hold Unix time, converted both ways by TimeConverter and
        /// stored with the instance byte order.
        /// </summary>
        public DateTime TimeStamp
        {
            get
            {
                return TimeConverter.ConvertUnixTimeUint64ToDateTime(CustomBitConverter.ToUInt64(ar, Offset + 4 + 8 + 4 + 96, IsLittleEndian));
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 4 + 8 + 4 + 96, TimeConverter.ConvertToUnixTimeUint64(value), IsLittleEndian);
            }
        }
        
        /// <summary>
        /// Collapses the stored byte to two values: true writes the marker and false writes 0, so a
        /// read after a set returns what was set.
        /// </summary>
        public bool IsSealed
        {
            get
            {
                return IsSealedByte == ContainerVerified;
            }
            set
            {
                IsSealedByte = value ? ContainerVerified : (byte)0;
            }
        }

        /// <summary>
        /// Byte 120, directly after the time stamp.
        /// </summary>
        byte IsSealedByte
        {
            get
            {
                return CustomBitConverter.ToByte(ar, Offset + 4 + 8 + 4 + 96 + 8, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 4 + 8 + 4 + 96 + 8, value, IsLittleEndian);
            }
        }
    }
}
namespace GARDEZO.Safety.Container
{
    using System;
    using GARDEZO.Core.Safety.Container;
    using GARDEZO.Common.Utils.Base;
    using GARDEZO.Common.Utils.Conversion;
    /// <summary>
    /// Two one-byte InputChannel views, A at Offset and B at Offset + 1, over the shared array. The
    /// class stores nothing itself, and defaults come from the channels.
    /// </summary>
    public class DinMode : DataPointerBase, IInputMode
    {
        internal const int Size = 2;

        public DinMode(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false) : base(data ?? new byte[2], data == null ? 0 : offset, isLittleEndian)
        {
            A = new InputChannel(ar, initDefaults, Offset, isLittleEndian);
            B = new InputChannel(ar, initDefaults, Offset + 1, isLittleEndian);
        }

        public IInputChannel A { get; private set; }
        public IInputChannel B { get; private set; }
    }
}
namespace GARDEZO.Safety.Container
{
    using System;
    using GARDEZO.Core.Safety.Container;
    using GARDEZO.Common.Utils.Base;
    using GARDEZO.Common.Utils.Conversion;
    /// <summary>
    /// Same two-channel layout as DinMode but with OutputChannel views. The setters are protected,
    /// so a derived class can assign other channel objects.
    /// </summary>
    public class DoutMode : DataPointerBase, IOutputMode
    {
        internal const int Size = 2;
        public IOutputChannel A { get; protected set; }
        public IOutputChannel B { get; protected set; }
        public DoutMode(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false) : base(data ?? new byte[2], data == null ? 0 : offset, isLittleEndian)
        {
            A = new OutputChannel(ar, initDefaults, Offset, isLittleEndian);
            B = new OutputChannel(ar, initDefaults, Offset + 1, isLittleEndian);
        }
    }
}
namespace GARDEZO.Safety.Container
{
    using System;
    using GARDEZO.Core.Safety.Container;
    using GARDEZO.Common.Utils.Base;
    using GARDEZO.Common.Utils.Conversion;

    /// <summary>
    /// Nine-byte encoder block whose two ushorts sit at odd offsets 3 and 7, between single bytes.
    /// Moving any field changes the offsets of every later one.
    /// </summary>
    public class EncoderParameter : DataPointerBase, IEncoderParameter
    {
        internal const int Size = 9;

        internal int OffsetForTest
        {
            get
            {
                return Offset;
            }
        }

        public EncoderParameter(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false) : base(data ?? new byte[9], data == null ? 0 : offset, isLittleEndian)
        {
            if (initDefaults)
            {
                // 0x0400 is 1024. UbEncType, EnEncSupply and BoEncRefSignal are not set here and
                // keep the array's bytes, zero in a new array.
                UsEncResolution = 0x0400;
                ProxiNoIncrements = 1;
                Reserved = 1;
                UsSmoothing = 20;
            }
        }


        public byte UbEncType
        {
            get
            {
                return CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian);
            }
        }

        public byte EnEncSupply
        {
            get
            {
                return CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 1, value, IsLittleEndian);
            }
        }

        public byte BoEncRefSignal
        {
            get
            {
                return CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian);
            }
        }

        public ushort UsEncResolution
        {
            get
            {
                return CustomBitConverter.ToUInt16(ar, Offset + 3, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 3, value, IsLittleEndian);
            }
        }

        public byte ProxiNoIncrements
        {
            get
            {
                return CustomBitConverter.ToByte(ar, Offset + 5, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 5, value, IsLittleEndian);
            }
        }

        /// <summary>
        /// Internal, so only this assembly reads or sets byte 6, yet the defaults still write 1
        /// into it.
        /// </summary>
        internal byte Reserved
        {
            get
            {
                return CustomBitConverter.ToByte(ar, Offset + 6, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 6, value, IsLittleEndian);
            }
        }

        public ushort UsSmoothing
        {
            get
            {
                return CustomBitConverter.ToUInt16(ar, Offset + 7, IsLittleEndian);
            }
            set
            {
                CustomBitConverter.SetBytes(ar, Offset + 7, value, IsLittleEndian);
            }
        }
    }
}
