/*
 * Parameter error codes, all within one byte: standard errors 0–18 with gaps, 130–132,
 * dynamic-parameter errors 238–250, then further failures up to NoError at 255. Because NoError is
 * 255 and not 0, default(ParameterError) is InvalidPnu rather than NoError.
 */
namespace GARDEZO.Communication.DDCP.Core.DataModel
{
	public enum ParameterError
	{
		InvalidPnu = 0,
		NoWriteAccess = 1,
		ExceedLimits = 2,
		InvalidSubindex = 3,
		NotArray = 4,
		WrongDataType = 5,
		OnlyReset = 6,
		NotChangeable = 7,
		DescriptionElementNotAvailable = 9,
		NoParameterWriteAccess = 11,
		NoTextArrayAvailable = 15,
		NotPossibleInThisMode = 17,
		OtherError = 18,
		NoBusAccess = 130,   //< 0x82
		NoWriteToFactorySetup = 131,    //< 0x83
		NoLcpAccess = 132,    //< 0x84

		//Dynamic Parameter Errors
		DynParInvalidChoicelist = 238,
		DynParInvalidParameterNumber = 239,
		DynParComponentNonEmpty = 240,
		DynParInvalidFirstParameter = 241,
		DynParNoValidDynGroupFound = 242,
		DynParNotDynamicPnu = 243,
		DynParInvalidPnu = 244,
		DynParParameterExists = 245,
		DynParInvalidMinMaxDefault = 246,
		DynParInvalidUnitId = 247,
		DynParUnitInUse = 248,
		DynParOutOfMemory = 249,
		DynamicParameterError = 250,
		Timeout = 251,
		UnknownViewer = 252,
		RequestNotSupported = 253,
		UnknownAttribute = 254,
		NoError = 255
	}
}
