using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.Wizard;

namespace GARDEZO.Communication.DDCP.Wizard
{
    /// <summary>
    /// Implementation of IStartStopWizardResponse.
    /// </summary>
    public class StartStopWizardResponse : DataPointerBase, IStartStopWizardResponse
    {
        /// <summary>
        /// Create a new instance of the StartStopWizardResponse.
        /// </summary>
        /// <param name="data">Byte array of the portion of the message containing the
        /// StartStopWizardResponse.</param>
        /// <param name="offset">Position in the byte array where the StartStopWizardResponse
        /// begins.</param>
        internal StartStopWizardResponse(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian) { }

        /// <summary>
        /// Start/Stop wizard success/failure indicator.
        /// </summary>
        public bool Ok => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian) == 0x06;

        /// <summary>
        /// If the Ok indicator is false, error code contains the reason:
        /// 0x00  File Ok
        /// 0x01  Bad Wizard CRC
        /// 0x02  Bad Dictionary CRC
        /// 0x03  File Format Version Error
        /// 0x04  Database Version Error
        /// </summary>
        public WizardStatus ErrorCode => Ok ? WizardStatus.FileOk : (WizardStatus)CustomBitConverter.ToByte(ar, Offset +1, IsLittleEndian);

        /// <summary>
        /// When the wizard is started successfully by GARDEZO, the first screen will
        /// have an optional textId associated with it, which can be used to override
        /// the header text or subheader text on the first screen, or as part of an
        /// overlay on the first screen, depending on the ScreenType value.
        /// </summary>
        public ushort? TextId => ar.Length > Offset + (Ok ? 1 : 2) ? CustomBitConverter.ToUInt16(ar, Offset + (Ok ? 1 : 2), IsLittleEndian) : null;

        /// <summary>
        /// When the wizard is started successfully by GARDEZO, the first screen will
        /// have an optional helpId to associate with the first screen, which will
        /// only be used if the first screen is an overlay.
        /// </summary>
        public ushort? HelpId => ar.Length > Offset + (Ok ? 3 : 4) ? CustomBitConverter.ToUInt16(ar, Offset + (Ok ? 3 : 4), IsLittleEndian) : null;
    }
}
