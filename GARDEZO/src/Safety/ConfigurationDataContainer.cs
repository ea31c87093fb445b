/*
 * Models an 832-byte safety configuration container held in a byte buffer. At fixed offsets it
 * holds metadata, a system configuration list, configuration parameters, container data, a 32-bit
 * CRC and validation information. The constructor builds one view per section over the container's
 * buffer at that section's offset. The CRC covers only the bytes before it and is written only by
 * UpdateCrc32, which must run after any change to those bytes. The file also holds default field
 * values and the table-driven CRC routine the container uses.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety;
using GARDEZO.Core.Safety.Container;
using GARDEZO.Safety.Container;

namespace GARDEZO.Safety
{
    public class ConfigurationDataContainer : DataPointerBase, IConfigurationDataContainer
    {
        private const int ContainerMetaDataOffset = 0;
        /// <summary>
        /// The section sizes follow from the gaps: metadata 124 bytes, system configuration list
        /// 24, configuration parameters 110, container data 234, CRC 4 and validation information
        /// 336.
        /// </summary>
        private const int SystemConfigurationListOffset = 124;
        private const int ConfigurationParameterOffset = 148;
        private const int ContainerDataOffset = 258;
        private const int Crc32Offset = 492;
        private const int ValidationInformationOffset = 496;
        /// <summary>
        /// Equal to SizeOfConfData2Default; the CRC offset plus its 4 bytes equals
        /// SizeOfConfDataDefault, 496.
        /// </summary>
        private const int Size = 832;

        /// <summary>
        /// Without a buffer, a new zeroed buffer of Size bytes is used and the given offset is
        /// ignored, so the container starts at 0. Unlike the other views here, little-endian is the
        /// default.
        /// </summary>
        internal ConfigurationDataContainer(byte[] data=null, bool initDefaults=false, int offset = 0, bool isLittleEndian=true) : base(data??new byte[Size], data==null ? 0: offset, isLittleEndian)
        {
            // Each section gets the same initDefaults flag and endianness, placed at its fixed
            // offset from the container start.
            MetaData = new ContainerMetaData(ar, initDefaults, Offset, isLittleEndian);
            SysConf = new SystemConfigurationList(ar, initDefaults, Offset + SystemConfigurationListOffset, isLittleEndian);
            ConfPar = new ConfigurationParameter(ar, initDefaults, Offset + ConfigurationParameterOffset, isLittleEndian);
            Sfunc = new ContainerData(ar, initDefaults, Offset + ContainerDataOffset, isLittleEndian);
            ValInfo = new ValidationInformation(ar, initDefaults, Offset + ValidationInformationOffset, isLittleEndian);
        }

        public IContainerMetaData MetaData { get; private set; }

        public ISystemConfigurationList SysConf { get; private set; }

        public IConfigurationParameter ConfPar { get; private set; }

        public IContainerData Sfunc { get; private set; }

        public uint Crc32
        {
            get => CustomBitConverter.ToUInt32(ar, Offset + Crc32Offset, IsLittleEndian);
            // Private, so within this class the stored CRC changes only through UpdateCrc32.
            private set => CustomBitConverter.SetBytes(ar, Offset + Crc32Offset, value, IsLittleEndian);
        }

        /// <summary>
        /// Re-encodes the stored CRC value with the container's endianness.
        /// </summary>
        public byte[] Crc32AsBinary => CustomBitConverter.GetBytes(Crc32, IsLittleEndian);

        public IValidationInformation ValInfo { get; private set; }

        /// <summary>
        /// The full 832 container bytes from Offset, including the CRC and validation information.
        /// </summary>
        public byte[] ContainerAsBinary => CustomBitConverter.ToByteArray(ar, Offset, Size);

        public void UpdateCrc32()
        {
            // The length argument is the CRC offset, so only the 492 bytes before the CRC field
            // count; the CRC field and the validation information are left out. The CRC starts
            // from all ones, with no final inversion.
            Crc32 = GARDEZO.Safety.Crc32.Calculate(ContainerAsBinary, Crc32Offset, true);
        }
    }

    internal static class DefaultValues
    {
        /// <summary>
        /// 496 is where the validation information starts, right after the CRC field.
        /// </summary>
        public const ushort SizeOfConfDataDefault = 496;
        public const ushort SizeOfConfData2Default = 832;
        public const string TypeCodeDefault = "FVSE01";
        public const bool IsSealedDefault = false;
        public const int TimeStampDefault = 1420070400; // 01.01.2015
        public const ushort UsedSafetyTelegramDefault = 0x1e;
        public const byte InputModeDefault = 0;
        public const ushort InputDebFilterTimeOffOnDefault = 50;
        public const ushort InputDebFilterTimeOnOffDefault = 4;
        public const ushort InputDiscrepancyTimeDefault = 500;
        public const byte OutputMode01Default = 0;
        public const byte OutputMode2Default = 3;
        public const byte TestOutputTestPulseWidthDefault = 2;
        public const ushort TestOutputTestPulsePeriodDefault = 200;
        public const byte FParSilDefault = 8;
        /// <summary>
        /// C# arrays cannot be const, so this default is a static readonly field.
        /// </summary>
        public static readonly byte[] VersionCodeDefault = {0x03, (byte) 'V', 0x00, 0x00};
        public const ushort FParSourceAddDefault = 1;
        public const ushort FParDestAddDefault = 1;
        public const ushort FParWdTimeDefault = 1;
        public const ushort UsEncResolutionDefault = 1024;
        public const byte ProxiNoIncrementsDefault = 1;
        public const ushort UsSmoothingDefault = 20;
        public const uint CoastStopTimeDefault = 600000;
        public const ushort AllowedErrorDefault = 50;
        public const ushort DiscrepancyTimeValidDefault = 2500;
        public const uint EncProoftestIntervalDefault = 0x9A7EC800;
        public const ushort GearRatioDividerDefault = 1;
        public const ushort GearRatioMultiplierDefault = 1;
        public const sbyte MaxConsErrCountDefault = 5;
        public const sbyte ProxiDutyCycleDefault = 50;
        public const ushort AcknowledgeModeDefault = 2047;
        public const byte AcknowledgeDriveDefault = 1;
        public const byte ResetInputSelectDefault = 0;
        public const byte ResetDriveDefault = 1;
        public const ushort ZeroSpeedDefault = 15;
        public const uint Ramp1SpeedDefault = 1500;
        public const uint Ramp1AccTimeMinDefault = 0;
        public const uint Ramp1AccTimeMaxDefault = 0;
        public const uint Ramp1DecTimeMinDefault = 0;
        public const uint Ramp1DecTimeMaxDefault = 100;
        public const uint Ramp2SpeedDefault = 1500;
        public const uint Ramp2AccTimeMinDefault = 0;
        public const uint Ramp2AccTimeMaxDefault = 0;
        public const uint Ramp2DecTimeMinDefault = 0;
        public const uint Ramp2DecTimeMaxDefault = 100;
        public const byte StoInputSelectDefault = 0;
        public const byte Ss1InputSelectDefault = 0;
        public const byte Ss1RampSelectDefault = 5;
        public const byte Ss1MonitoringDefault = 0;
        public const uint Ss1T1Default = 300;
        public const ushort Ss1Td1Default = 20;
        public const ushort Ss1Td2Default = 0;
        public const byte Ss2InputSelectDefault = 0;
        public const byte Ss2RampSelectDefault = 5;
        public const byte Ss2MonitoringDefault = 0;
        public const uint Ss2T1Default = 300;
        public const ushort Ss2Td1Default = 20;
        public const ushort Ss2Td2Default = 0;
        public const float SosRevolutionLimitDefault = 0.2f;
        public const byte SbcOrderDefault = 0;
        public const byte SbcOutputSelectDefault = 0;
        public const ushort SbcSpeedDefault = 0;
        public const uint SbcT1Default = 0;
        public const byte SqsInputSelectDefault = 0;
        public const byte SqsTypeDefault = 0;
        public const byte SqsMonitoringDefault = 0;
        public const uint SqsT1Default = 300;
        public const ushort SqsTd1Default = 20;
        public const ushort SqsTd2Default = 0;
        public const uint SqsRampSpeedDefault = 1500;
        public const uint SqsRampDecTimeMinDefault = 0;
        public const uint SqsRampDecTimeMaxDefault = 100;
        public const byte SsrInputSelectDefault = 0;
        public const byte SsrRampSelectDefault = 0;
        public const uint SsrT1Default = 10000;
        public const ushort SsrTd1Default = 1000;
        public const ushort SsrTd2Default = 20;
        public const uint SsrMaxLimitDefault = 0;
        public const uint SsrMinLimitDefault = 0;
        public const byte SlsInput1SelectDefault = 0;
        public const byte SlsInput2SelectDefault = 0;
        public const byte SlsRampSelectDefault = 0;
        public const byte SlsTd3Default = 100;
        public const uint SlsT1Default = 10000;
        public const ushort SlsTd1Default = 1000;
        public const ushort SlsTd2Default = 20;
        public const uint SlsLimit1Default = 0;
        public const uint SlsLimit2Default = 0;
        public const uint SlsLimit3Default = 0;
        public const byte SdiInputPlusSelectDefault = 0;
        public const byte SdiInputMinusSelectDefault = 0;
        public const ushort SdiTd2Default = 20;
        public const uint SdiT1Default = 10000;
        public const uint SdiDeadbandDefault = 0;
        public const float SdiRevolutionLimitDefault = 0.2f;
        public const byte SarInputSelectDefault = 0;
        public const uint SarAccelerationDefault = 0;
        public const uint SarDecelerationDefault = 0;
        public const byte SsmInputSelectDefault = 0;
        public const byte SsmOutputSelectDefault = 0;
        public const ushort SsmTd2Default = 0;
        public const uint SsmMaxLimitDefault = 0;
        public const uint SsmMinLimitDefault = 0;
        public const byte SmsInputSelectDefault = 0;
        public const int SmsLimitPlusDefault = 0;
        public const int SmsLimitMinusDefault = 0;
        public const byte GroupSelect1Default = 0;
        public const byte GroupSelect2Default = 0;
        public const byte LogicSelect1Default = 0;
        public const byte LogicSelect2Default = 0;
        public const ushort Group1Default = 0;
        public const ushort Group2Default = 0;
        public const ushort Group3Default = 0;
        public const ushort Group4Default = 0;
        public const ushort Group5Default = 0;
        public const ushort Group6Default = 0;
        public const ushort Group7Default = 0;
        public const ushort Group8Default = 0;

        public const bool ValidatedDefault = false;
    }

    /// <summary>
    /// Computes an MSB-first CRC-32 with the fixed polynomial below, with no bit reflection and no
    /// final XOR.
    /// </summary>
    internal static class Crc32
    {
        /// <summary>
        /// length is a byte count that must not exceed data.Length; length 0 returns startValue
        /// unchanged. Forward runs from data[0] upward, backward from data[length - 1] down to
        /// data[0], so the two differ for the same bytes.
        /// </summary>
        public static uint Calculate(byte[] data, uint length, bool forward = true, uint startValue = uint.MaxValue)
        {
            var crc = startValue;
            if (forward)
            {
                for (uint i = 0; i < length; ++i)
                {
                    // The CRC's top byte XORed with the next data byte picks the table entry,
                    // which is XORed with the CRC shifted left by one byte.
                    crc = (CrcTable[(byte)(((crc >> 24) ^ data[i]) & 0xFF)]) ^ (crc << 8);
                }
            }
            else
            {
                for (var i = length; i > 0; --i)
                {
                    crc = (CrcTable[(byte)(((crc >> 24) ^ data[i - 1]) & 0xFF)]) ^ (crc << 8);
                }
            }
            return crc;
        }

        private const uint Polynomial = 0xF4ACFB13;

        /// <summary>
        /// Built once when the class is first used and shared by every call.
        /// </summary>
        private static readonly uint[] CrcTable = CreateTable();

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; ++i)
            {
                // Puts the index in the top byte and shifts it left eight times, XORing the
                // polynomial whenever the top bit is shifted out. For i = 1 the bit reaches the
                // top after seven shifts and the eighth leaves 0 XOR Polynomial, so table[1] is
                // Polynomial and table[0] stays 0.
                var crc = i << 24;
                for (var bit = 0; bit < 8; ++bit)
                {
                    crc = (crc & 0x80000000) != 0 ? (crc << 1) ^ Polynomial : crc << 1;
                }
                table[i] = crc;
            }
            return table;
        }
    }
}
