/*
 * Lists the DDCP message-type codes. IDDCPTelegram carries the message type as a byte, and every
 * code here, the highest being 0x49, fits in a byte.
 */
namespace GARDEZO.Core.Transport.DDCP {

	public enum DDCPMessageTypes {
		/// <summary>
		/// Codes are not contiguous. For example, 0x03, 0x06 to 0x09 and 0x12 have no member here,
		/// so do not assume the values follow in sequence.
		/// </summary>
		GetMenuChildren = 0x01,
		GetFileData = 0x02,
		PollFileTransfer = 0x04,
		InitiateFileTransfer2 = 0x05,
		GetStaticParamAttributes = 0x0a,
		GetDynamicParamAttributes = 0x0b,
		GetParamChoiceList = 0x0c,
		GetParamIndexFunction = 0x0d,
		GetParamIndices = 0x0e,
		GetParamTextIds = 0x0f,
		GetLanguageSelection = 0x10,
		GetParamTexts = 0x11,
		GetStatusLine = 0x13,
		ReadParamValue = 0x14,
		WriteParamValue = 0x15,
		CommandParamRequest = 0x16,
		GetLast10Changes = 0x17,
		StartStopLcpCopy = 0x18,
		KeyboardStatus = 0x1e,
		GetLcpRestoreList = 0x1f,
		SetHandOnReference = 0x20,
		GetLocalSetpointAndActualSpeedReference = 0x21,
		GetAlarmTexts = 0x23,
		GetActiveAlarms = 0x24,
		GetAlarmLog = 0x25,
		SetPassword = 0x28,
		CloseConnection = 0x29,
		PingIndication = 0x32,
		GetDdcpVersion = 0x33,
		Winking = 0x3c,
		StartWizard = 0x46,
		DescribeWizardPage = 0x47,
		GotoNextWizardScreen = 0x48,
		ChangeWizardParamValue = 0x49
	}


}
