/*
 * Describes what a simulated device exposes, as parameter groups, lists, a string-keyed parameter
 * map, alarms and motor speed settings, alongside numeric codes for parameter data types.
 */
using System.Collections.Generic;
using WLCP.Core.Device;

namespace WLCP.Adapter.Device.Simulator.Model
{
	internal interface IMockDevice
	{
		IList<IDeviceParameterGroup> RootGroup { get; }
		IList<IDeviceParameterGroup> QuickGroup { get; }
		List<IDeviceParameter> StatusParameters { get; }
		List<IDeviceParameter> DriveProfileParameters { get; }
		IDictionary<string, IDeviceParameter> Parameters { get; }
		List<IDeviceAlarm> Alarms { get; }
		IMotorSpeedSettings MotorSpeedSettings { get; }
	}

	/// <summary>
	/// Constants from parameter XML document
	/// </summary>
	public enum FCDataType
	{
		/// <summary>
		/// Codes skip numbers, so casting an unlisted one such as 8 still gives a value, just
		/// without a name.
		/// </summary>
		Int16 = 3,
		Int32 = 4,
		UInt8 = 5,
		UInt16 = 6,
		UInt32 = 7,
		Text = 9,
		ByteString = 10,
		TimeDifference = 13,
		Reserved = 33,
		BitSequence = 35
	}
}
