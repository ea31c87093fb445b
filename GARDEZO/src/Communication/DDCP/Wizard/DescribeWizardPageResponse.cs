using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.DDCP.DataModel;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Core.Transport.DDCP.Wizard;

namespace GARDEZO.Communication.DDCP.Wizard
{
    /// <summary>
    /// Implementation of IDescribeWizardPageResponse.
    /// </summary>
    public class DescribeWizardPageResponse : DataPointerBase, IDescribeWizardPageResponse
    {
        /// <summary>
        /// Creates a new instance of the DescribeWizardPageResponse.
        /// </summary>
        /// <param name="data">Byte array of the portion of the message containing the
        /// wizard page contents.</param>
        /// <param name="offset">Position in the byte array at which the body of the
        /// message begins.</param>
        /// <param name="isLittleEndian">Endianness of the byte array containing the
        /// message.</param>
        internal DescribeWizardPageResponse(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian) { }

        /// <summary>
        /// Convenience property to indicate whether the response contains wizard
        /// content or just a status code.
        /// </summary>
        public bool Ok => ar.Length > 1;

        /// <summary>
        /// Error code if there is no wizard content in the message.
        /// 0x01   Invalid Index
        /// 0x02   Memory not initialized
        /// 0x03   Wizard not valid
        /// 0x04   File compatibility error
        /// 0x05   Invalid ID
        /// 0x06   Invalid Response index
        /// 0x1E   Unexpected EOF Character
        /// 0x99   Invalid Brake
        /// 0x9A   Hardware fault
        /// 0x9B   Invalid drive
        /// </summary>
        public ParameterError ErrorCode => Ok ? ParameterError.NoError : (ParameterError)CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);

        /// <summary>
        /// Status:
        /// bit 0
        /// 0 = wizard is not running on drive
        /// 1 = wizard is running on drive
        /// bit 1
        /// 0 = no wizard running or wizard is a mini wizard
        /// 1 = main wizard is running
        /// bit 2
        /// 0 = no wizard running or wizard is a main wizard
        /// 1 = mini wizard is running
        /// </summary>
        public byte Status => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);

        /// <summary>
        /// Based on the Status, a wizard in some form is running.
        /// </summary>
        public bool IsRunning => Ok && Convert.ToBoolean(Status & 0x01);

        /// <summary>
        /// Based on the Status, the running wizard is the main wizard.
        /// </summary>
        public bool IsMainWizard => Ok && Convert.ToBoolean((Status & 0x02) >> 1);

        /// <summary>
        /// Based on the Status, the running wizard is a mini wizard.
        /// </summary>
        public bool IsMiniWizard => Ok && Convert.ToBoolean((Status & 0x04) >> 2);

        #region Consistent elements

        /// <summary>
        /// If the main wizard is running, the ScreenType indicates whether to show
        /// a screen broken into 0, 1 or 2 elements, or as an overlay.
        /// </summary>
        public ScreenType? ScreenType => IsRunning && !IsMiniWizard ? (ScreenType)CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian) : null;

        /// <summary>
        /// When the wizard screen is an overlay, the LanguageFileType indicates whether
        /// the textid is an extended screen on a DDS2 drive or a default screen.
        /// </summary>
        public LanguageFileType? LanguageFileType => IsRunning && ScreenType == Core.Transport.DDCP.Wizard.ScreenType.Overlay ? (LanguageFileType)CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian) : null;

        /// <summary>
        /// When the wizard screen is an overlay, the textId of the text to be
        /// displayed in the overlay.
        /// </summary>
        public ushort? TextId => IsRunning && ScreenType == Core.Transport.DDCP.Wizard.ScreenType.Overlay ? CustomBitConverter.ToUInt16(ar, Offset + 3, IsLittleEndian) : null;

        /// <summary>
        /// When the wizard screen is an overlay, the helpId of the help text tied to
        /// the overlay.
        /// </summary>
        public ushort? HelpId => IsRunning && ScreenType == Core.Transport.DDCP.Wizard.ScreenType.Overlay ? CustomBitConverter.ToUInt16(ar, Offset + 5, IsLittleEndian) : null;

        #endregion

        #region Mini wizard

        /// <summary>
        /// When the wizard currently running is a mini wizard, a command parameter
        /// response will be provided to indicate the type of operator interaction
        /// required (action, abort, overlay or progress).
        /// </summary>
        public ICommandParameterResponse CommandParameterResponse
        {
            // Only a running mini wizard carries a command parameter block, so every other status
            // yields null rather than reading bytes that belong to a different layout.
            get
            {
                if (!IsMiniWizard)
                {
                    return null;
                }

                CommandParameterResponse commandParameterResponse = null;
                // The dialog state shares the byte at Offset + 1 that a main wizard uses for its
                // ScreenType; which meaning applies is decided only by the mini wizard bit in
                // Status.
                switch ((DialogState)CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian))
                {
                    case Core.Transport.DDCP.DialogState.ScreenAction:
                        // Each response is handed Offset + 1 so that it starts at its own dialog
                        // state byte, not at the Status byte.
                        commandParameterResponse = new ScreenActionResponse(ar, Offset + 1, IsLittleEndian);
                        break;
                    case Core.Transport.DDCP.DialogState.ScreenOverlay:
                        commandParameterResponse = new ScreenOverlayResponse(ar, Offset + 1, IsLittleEndian);
                        break;
                    case Core.Transport.DDCP.DialogState.ScreenProgress:
                        commandParameterResponse = new ScreenProgressResponse(ar, Offset + 1, IsLittleEndian);
                        break;
                    case Core.Transport.DDCP.DialogState.ScreenAborted:
                        commandParameterResponse = new ScreenAbortedResponse(ar, Offset + 1, IsLittleEndian);
                        break;
                    case Core.Transport.DDCP.DialogState.ScreenPidAuto5:
                        commandParameterResponse = new ScreenPidAuto5Response(ar, Offset + 1, IsLittleEndian);
                        break;
                    // NotActive and any unlisted dialog state both fall through to a null result;
                    // callers must handle null even when IsMiniWizard is true.
                    case Core.Transport.DDCP.DialogState.NotActive:
                        break;
                }

                return commandParameterResponse;
            }
        }

        #endregion

        /// <summary>
        /// When the main wizard is running and the ScreenType is OneElementScreen or TwoElementScreen,
        /// a collection of parameters is provided. Each parameter allows for the text on the screen to
        /// be overridden with a supplied textId and helpId, and defines a set of values that can be
        /// read or written for the current screen. Parameters can be choicelists, unit lists or integer
        /// ranges.
        /// </summary>
        public IList<IWizardPageParameter> Parameters
        {
            get
            {
                // Parameters exist only for a running main wizard; a mini wizard or an idle drive
                // has no parameter block after the Status byte.
                if (!IsRunning || IsMiniWizard)
                {
                    return null;
                }

                // Overlay screens and screens with no elements use Offset + 2 onward for the
                // language file type and text ids instead, so parsing parameters there would
                // misread those bytes.
                if (ScreenType != Core.Transport.DDCP.Wizard.ScreenType.OneElementScreen && ScreenType != Core.Transport.DDCP.Wizard.ScreenType.TwoElementScreen)
                {
                    return null;
                }

                // The first parameter starts right after the Status and ScreenType bytes.
                var parameters = new List<IWizardPageParameter>
                {
                    new WizardPageParameter(ar, Offset +2, IsLittleEndian)
                };
                if (ScreenType == Core.Transport.DDCP.Wizard.ScreenType.TwoElementScreen)
                {
                    // The second parameter has no length prefix of its own, so its start depends
                    // on the first parameter's computed Length being exact; any layout change in
                    // WizardPageParameter shifts it.
                    parameters.Add(new WizardPageParameter(ar, Offset + 2 + parameters[0].Length, IsLittleEndian));
                }
                return parameters;
            }
        }
    }
}
