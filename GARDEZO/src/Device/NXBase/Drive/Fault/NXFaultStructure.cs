#region Using directives

using System;
using System.IO;
using System.Reflection;

using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;

using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Platform.Data.DataTable;

using GARDEZO.DataTable.Vdb;

using GARDEZO.Device.NXBase.Drive.Data;

#endregion

namespace GARDEZO.Device.NXBase.Drive.Fault
{
	/// <summary>
	/// Fault structure for NX .
	/// </summary>
	public class NXFaultStructure : DataPointerBase, IFaultStructure
	{
		/// <summary>
		/// Manifest resource name of the embedded text table; it must match the assembly's default
		/// namespace plus folder path, or the lookups below get a null stream and return an empty
		/// name.
		/// </summary>
		private const string vdbFileName = @"GARDEZO.Device.NXBase.Drive.Data.languages.vdb"; 
		/// <summary>
		/// Record length in bytes: 18 header bytes, a 10-byte time block at 18, an 18-byte data
		/// event at 28, a 10-byte date at 46, and special fields running through offset 62.
		/// </summary>
		private const int Size = 63;
		#region Constructors
		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="data">Data of fault.</param>
		/// <param name="offset">Offset of fault data.</param>
		public NXFaultStructure(byte[] data = null, int offset = 0, bool isLittleEndian =false)
			: base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian)
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Fault code (TA205) corresponding to the drive 
		/// fault messages in the QuickStart Commissioning Application.
		/// </summary>
		public byte Fcode
		{
			get
			{
				// Single byte fields ignore the endianness flag in effect; only the 16-bit fields
				// below depend on it.
				return CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
		}

		/// <summary>
		/// Fault class (TA204) information. 
		/// </summary>
		public byte Fclass
		{
			get
			{
				return CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 1, value, IsLittleEndian); }
		}

		/// <summary>
		/// Fault type and VSE fault (TA203) information.
		/// </summary>
		public byte Ftype
		{
			get
			{
				return CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian); }
		}

		/// <summary>
		/// Fault counter within the fault class
		/// </summary>
		public byte Fcounter
		{
			get
			{
				return CustomBitConverter.ToByte(ar, Offset + 3, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 3, value, IsLittleEndian); }
		}

		/// <summary>
		/// Fault text corresponding to TA200 and TA201. In non dual-ported 
		/// control word modes (e.g. drive standard mode), drive fault texts are 
		/// only send to the network interface if the fault is a major fault (e.g. triggered a switch-off).
		/// </summary>
		public string FaultText
		{
			get
			{
				// Fixed 14-byte text slot at offsets 4 to 17; the time block starts right after it
				// at 18.
				return CustomBitConverter.ToString(ar, Offset + 4, 14);
			}
			// Writes are bounded to the same 14 bytes so a long string cannot overrun into the
			// time block.
			set { CustomBitConverter.SetBytes(ar, Offset + 4, value, 14, false); }
		}

		/// <summary>
		/// Time of the record fault corresponding to TA206.
		/// </summary>
		public IFaultStructureTime Time
		{
			// Each call returns a new view over the same buffer and offset, so writes through it
			// change this record's bytes.
			get { return new FaultTime(ar, Offset + 18, IsLittleEndian); }
		}

		/// <summary>
		/// Operating data recorded at the fault event.
		/// </summary>
		public IFaultStructureDataEvent FaultDataEvent
		{
			get { return new FaultDataEvent(ar, Offset + 28, IsLittleEndian); }
		}

		/// <summary>
		/// Fault event date corresponding to TA207.
		/// </summary>
		public IFaultStructureDate FaultDate
		{
			get { return new FaultDate(ar, Offset + 46, IsLittleEndian); }
		}

		/// <summary>
		/// Special data type for following drive object:: TA208L long special parameter ( set = 3 ) user event message TA208S short special parameter ( set = 2 ) drive object PNU.
		/// </summary>
		public ushort SpecialDataType
		{
			get
			{
				return CustomBitConverter.ToUInt16(ar, Offset + 56, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 56, value, IsLittleEndian); }
		}

		/// <summary>
		/// User event message TA208S (short) and TA208L (long) Pcd value drive drive object.
		/// </summary>
		public byte DeviceNumber
		{
			get
			{
				return CustomBitConverter.ToByte(ar, Offset + 58, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 58, value, IsLittleEndian); }
		}

		/// <summary>
		/// User event message TA208S (short) and TA208L (long). 
		/// Pcd value of the drive object.
		/// </summary>
		public ushort SpecialCode
		{
			get
			{
				// Starts at an odd offset (59), so it straddles the byte after DeviceNumber; it
				// ends right where Subcode begins.
				return CustomBitConverter.ToUInt16(ar, Offset + 59, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 59, value, IsLittleEndian); }
		}

		/// <summary>
		/// Fault subcode (TA209 high and TA209 low) information.
		/// </summary>
		public ushort Subcode
		{
			get
			{
				// Last two bytes of the 63-byte record (61 and 62). The safety decoding below
				// splits this word into a high byte, a module nibble and a submodule nibble.
				return CustomBitConverter.ToUInt16(ar, Offset + 61, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 61, value, IsLittleEndian); }
		}

		/// <summary>
		/// Faults and messages, subcode information.
		/// </summary>
		public byte FaultSubcode
		{
			get
			{
				// A VSE system fault carries an error number and source instead of a subcode, so
				// it yields 0 here; other VSE faults always carry one, and non-VSE faults only
				// when the subcode bit is set.
				if(this.VseFaultBitSet)
				{
					if(this.SystemFaultBitSet)
						return 0;
					else
						return (byte)(Subcode >> 8); // high byte
				}
				else
				{
					if(this.SubcodeInformationBitSet)
						return (byte)(Subcode >> 8); // high byte
					else
						return 0;
				}
			}
		}

		/// <summary>
		/// Faults and messages, module information.
		/// </summary>
		public byte Module
		{
			get
			{
				if(this.VseFaultBitSet)
				{
					if(this.SystemFaultBitSet)
						return 0;
					else
						return (byte)((Subcode & 0xFF) >> 4); // Module ID: high nibble				
				}
				else
				{
					if(this.SubcodeInformationBitSet)
						return (byte)((Subcode & 0xFF) >> 4); // Module ID: high nibble	
					else
						return 0;
				}
			}
		}

		/// <summary>
		/// Faults and messages, submodule information.
		/// </summary>
		public byte Submodule
		{
			get
			{
				if(this.VseFaultBitSet)
				{
					if(this.SystemFaultBitSet)
						return 0;
					else
						return (byte)(Subcode & 0x0F); //Nibble6:	Sub-Module ID (STO, SS1 ...)
				}
				else
				{
					if(this.SubcodeInformationBitSet)
						return (byte)(Subcode & 0x0F); //Nibble6:	Sub-Module ID (STO, SS1 ...)
					else
						return 0;
				}
			}
		}

		/// <summary>
		/// Faults and messages, VSE System Fault information.
		/// </summary>		
		public bool VseSystemFault
		{
			get
			{
				if(VseFaultBitSet && SystemFaultBitSet)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Faults and messages, safety function fault information.
		/// </summary>		
		public bool VseSafetyFunctionFault
		{
			get
			{
				// Exactly one of this and VseSystemFault is true when the VSE bit is set; both are
				// false otherwise.
				if(VseFaultBitSet && SystemFaultBitSet == false)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Faults and messages, safety function fault source.
		/// </summary>	
		internal enum SafetyFunctionLangID
		{
			/// <summary>
			/// Row indices in the FWTEXTS1 table, not a running sequence. SLS and SDI have generic
			/// entries used by the error source mapping as well as numbered or signed ones used by
			/// the fault subcode.
			/// </summary>
			STO_LANG_ID = 1749,
			SS1_LANG_ID = 1750,
			SS2_LANG_ID = 1751,
			SQS_LANG_ID = 1752,
			SSR_LANG_ID = 1756,
			SLS_LANG_ID = 1755 ,
			SLS1_LANG_ID = 1793 ,
			SLS2_LANG_ID = 1794,
			SLS3_LANG_ID = 1795,
			SDI_LANG_ID = 1760,
			SDI_PLUS_LANG_ID = 1796 ,
			SDI_MINUS_LANG_ID = 1797,
			SSM_LANG_ID = 1758,
			SMS_LANG_ID = 1757,
			SAR_LANG_ID = 1759,
			SOS_LANG_ID = 1753,
			SBC_LANG_ID = 1754
		} ;

		/// <summary>
		/// Faults and messages, Vse Safety Function Fault Source.
		/// </summary>	
		internal enum safetyFunctionID
		{
			/// <summary>
			/// Codes carried in the low 7 bits of the fault subcode's high byte. 0 means no safety
			/// function.
			/// </summary>
			VSE_SFUNC_STO = 1,		/*!< STO - Safe Torque off */
			VSE_SFUNC_SS1 = 2,		/*!< SS1 - Safe Stop 1 */
			VSE_SFUNC_SS2 = 3,		/*!< SS2 - Safe Stop 2 */
			VSE_SFUNC_SQS = 4,		/*!< SQS - Safe Quick Stop */
			VSE_SFUNC_SSR = 5,		/*!< SSR - Safe Stop Ramp */
			VSE_SFUNC_SLS1 = 6,		/*!< SLS1- Safely Limited Speed 1 */
			VSE_SFUNC_SLS2 = 7,		/*!< SLS2- Safely Limited Speed 2 */
			VSE_SFUNC_SLS3 = 8,		/*!< SLS3- Safely Limited Speed 3 */
			VSE_SFUNC_SDI_PLUS = 9,		/*!< SDI - Safe Direction  Incr/+ */
			VSE_SFUNC_SDI_MINUS = 10,	/*!< SDI - Safe Direction  Decr/- */
			VSE_SFUNC_SSM = 11,	/*!< SSM - Safe Speed Montitored */
			VSE_SFUNC_SMS = 12,	/*!< SMS - Safe Maximum Speed */ 
			VSE_SFUNC_SAR = 13,	/*!< SAR - Safe Acceleration Range */ 
			VSE_SFUNC_SOS = 14,	/*!< SOS - Safe Operating Stop */ 
			VSE_SFUNC_SBC = 15	/*!< SBC - Safe Break Control */ 
		} ;

		/// <summary>
		/// Get safety function name.
		/// </summary>
		/// <param name="nameID">The safety function ID.</param>
		/// <returns>Returns the safety function name.</returns>
		internal string GetSafetyFunctionName(SafetyFunctionLangID nameID)
		{
			// Each call reopens and parses the whole embedded table, so this is costly if called
			// for many records.
			Stream stream = null;
			string returnName = "";
			try
			{
				stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(vdbFileName);
				var vdbFile = new VdbFile(stream);
				// An unknown table name or a null stream raises an exception, which the catch
				// turns into an empty name.
				IDataTable table = vdbFile["FWTEXTS1"];               
				if (table.Rows.Count > 0)
				{
					foreach (IDataTableRow row in table.Rows)
					{
						var sFID = row["Index"].ToString();
						// A non-numeric or out-of-range Index value throws, and the whole lookup
						// returns an empty string rather than skipping the row.
						short index = short.Parse(sFID);
						if (index == (short)nameID)
                        {
							// Column L100 is the only language column read here; other languages
							// in the table are not used.
							returnName = row["L100"].ToString();
                            break;
                        }                           
					}
				}
				return returnName;
			}
			catch (System.Exception)
			{
				returnName = "";
				return returnName;
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
			}

		}

		/// <summary>
		/// Faults and messages, safety function fault source.
		/// </summary>		
		public string VseSafetyFunction
		{
			get
			{
				string tmpSFTxt = "";
				int sFLangID = 0;
				// Bit 7 of the subcode high byte is masked off; 0 means no safety function, so no
				// lookup is made and the result is empty.
				byte tmpSF = (byte)(FaultSubcode & 0x7F);
				if (tmpSF > 0)
				{
					switch ((safetyFunctionID)tmpSF)
					{
						case safetyFunctionID.VSE_SFUNC_STO:
							sFLangID = (int)SafetyFunctionLangID.STO_LANG_ID;
							break;
						case safetyFunctionID.VSE_SFUNC_SS1:
							sFLangID = (int)SafetyFunctionLangID.SS1_LANG_ID;
							break;
						case safetyFunctionID.VSE_SFUNC_SS2:
							sFLangID = (int)SafetyFunctionLangID.SS2_LANG_ID;
							break;
						case safetyFunctionID.VSE_SFUNC_SQS:
							sFLangID = (int)SafetyFunctionLangID.SQS_LANG_ID;
							break;
						case safetyFunctionID.VSE_SFUNC_SSR:
							sFLangID = (int)SafetyFunctionLangID.SSR_LANG_ID;
							break;
						case safetyFunctionID.VSE_SFUNC_SLS1:
							sFLangID = (int)SafetyFunctionLangID.SLS1_LANG_ID;
							break;
						case safetyFunctionID.VSE_SFUNC_SLS2:
							sFLangID = (int)SafetyFunctionLangID.SLS2_LANG_ID;
							break;
						case safetyFunctionID.VSE_SFUNC_SLS3:
							sFLangID = (int)SafetyFunctionLangID.SLS3_LANG_ID;
							break;
						case safetyFunctionID.VSE_SFUNC_SDI_PLUS:
							sFLangID = (int)SafetyFunctionLangID.SDI_PLUS_LANG_ID;
							break;
						case safetyFunctionID.VSE_SFUNC_SDI_MINUS:
							sFLangID = (int)SafetyFunctionLangID.SDI_MINUS_LANG_ID;
							break;
						case safetyFunctionID.VSE_SFUNC_SSM:
							sFLangID = (int)SafetyFunctionLangID.SSM_LANG_ID;
							break;
						case safetyFunctionID.VSE_SFUNC_SMS:
							sFLangID = (int)SafetyFunctionLangID.SMS_LANG_ID;
							break;
						case safetyFunctionID.VSE_SFUNC_SAR:
							sFLangID = (int)SafetyFunctionLangID.SAR_LANG_ID;
							break;
						case safetyFunctionID.VSE_SFUNC_SOS:
							sFLangID = (int)SafetyFunctionLangID.SOS_LANG_ID;
							break;
						case safetyFunctionID.VSE_SFUNC_SBC:
							sFLangID = (int)SafetyFunctionLangID.SBC_LANG_ID;
							break;
						// Codes 16 to 127 leave the ID at 0, and the lookup below then finds no
						// matching row unless the table has an index 0.
						default:
							break;
					}
					tmpSFTxt = GetSafetyFunctionName((SafetyFunctionLangID)sFLangID);

				}
				return tmpSFTxt;
			}
		}

		/// <summary>
		/// Faults and messages, error number.
		/// </summary>		
		public byte VseErroNumber
		{
			get
			{
				if(VseFaultBitSet && SystemFaultBitSet)
					return (byte)((byte)(Subcode >> 8) & 0x7F);
				else
					return 0;
			}
		}

		/// <summary>
		/// Faults and messages, error source.
		/// </summary>	
		public byte VseErrorSource
		{
			get
			{
				if(VseFaultBitSet && SystemFaultBitSet)
					return (byte)(Subcode & 0xFF);
				else
					return 0;
			}
		}

	
		/// <summary>
		/// Faults and messages, error source text lookup.
		/// </summary>	
		internal string GetSourceTxt(int sourceIndex)
		{
			Stream stream = null;
			string returnName = "";
			try
			{
				stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(vdbFileName);
				var vdbFile = new VdbFile(stream);
				// Same lookup scheme as GetSafetyFunctionName, but against the SYSTEXTS1 table;
				// errors and missing rows both give an empty string.
				IDataTable table = vdbFile["SYSTEXTS1"];
				if (table.Rows.Count > 0)
				{
					foreach (IDataTableRow row in table.Rows)
					{
						var sFID = row["Index"].ToString();
						short index = short.Parse(sFID);
						if (index == sourceIndex)
						{
							returnName = row["L100"].ToString();
							break;
						}
					}
				}
				return returnName;
			}
			catch (System.Exception)
			{
				returnName = "";
				return returnName;
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
			}
		}

		/// <summary>
		/// Faults and messages, error source text.
		/// </summary>		
		public string VseErrorSourceTxt
		{
			get
			{
				string sourceTxt = "";
				// Source 0 is returned at once as empty, so it never reaches the text table.
				if (VseErrorSource == 0x00)
					return sourceTxt;
				// Codes map to SYSTEXTS1 rows 175 to 207 in order, except 0x21 to 0x2C, which
				// reuse the safety function names. Both 0xF1 and 0xF2 map to row 206. Unlisted
				// codes give an empty string.
				switch (VseErrorSource)
				{
					case 0x01:
						sourceTxt = GetSourceTxt(175);
						break;

					case 0x02:
						sourceTxt = GetSourceTxt(176);
						break;

					case 0x03:
						sourceTxt = GetSourceTxt(177);
						break;

					case 0x04:
						sourceTxt = GetSourceTxt(178);
						break;

					case 0x05:
						sourceTxt = GetSourceTxt(179);
						break;

					case 0x06:
						sourceTxt = GetSourceTxt(180);
						break;

					case 0x0A:
						sourceTxt = GetSourceTxt(181);
						break;

					case 0x0C:
						sourceTxt = GetSourceTxt(182);
						break;

					case 0x0F:
						sourceTxt = GetSourceTxt(183);
						break;

					case 0x11:
						sourceTxt = GetSourceTxt(184);
						break;

					case 0x12:
						sourceTxt = GetSourceTxt(185);
						break;

					case 0x13:
						sourceTxt = GetSourceTxt(186);
						break;

					case 0x20:
						sourceTxt = GetSourceTxt(187);
						break;

					case 0x21:
						// This range follows its own order (0x24 is SOS, 0x25 is SBC, 0x28 is
						// generic SLS), which is not the safetyFunctionID numbering.
						sourceTxt = GetSafetyFunctionName(SafetyFunctionLangID.STO_LANG_ID);
						break;
					case 0x22:
						sourceTxt = GetSafetyFunctionName(SafetyFunctionLangID.SS1_LANG_ID);
						break;
					case 0x23:
						sourceTxt = GetSafetyFunctionName(SafetyFunctionLangID.SS2_LANG_ID);
						break;
					case 0x24:
						sourceTxt = GetSafetyFunctionName(SafetyFunctionLangID.SOS_LANG_ID);
						break;
					case 0x25:
						sourceTxt = GetSafetyFunctionName(SafetyFunctionLangID.SBC_LANG_ID);
						break;
					case 0x26:
						sourceTxt = GetSafetyFunctionName(SafetyFunctionLangID.SQS_LANG_ID);
						break;
					case 0x27:
						sourceTxt = GetSafetyFunctionName(SafetyFunctionLangID.SSR_LANG_ID);
						break;
					case 0x28:
						sourceTxt = GetSafetyFunctionName(SafetyFunctionLangID.SLS_LANG_ID);
						break;
					case 0x29:
						sourceTxt = GetSafetyFunctionName(SafetyFunctionLangID.SDI_LANG_ID);
						break;
					case 0x2A:
						sourceTxt = GetSafetyFunctionName(SafetyFunctionLangID.SAR_LANG_ID);
						break;
					case 0x2B:
						sourceTxt = GetSafetyFunctionName(SafetyFunctionLangID.SMS_LANG_ID);
						break;
					case 0x2C:
						sourceTxt = GetSafetyFunctionName(SafetyFunctionLangID.SSM_LANG_ID);
						break;
					case 0x30:
						sourceTxt = GetSourceTxt(188);
						break;

					case 0x31:
						sourceTxt = GetSourceTxt(189);
						break;

					case 0x32:
						sourceTxt = GetSourceTxt(190);
						break;

					case 0x33:
						sourceTxt = GetSourceTxt(191);
						break;

					case 0x34:
						sourceTxt = GetSourceTxt(192);
						break;

					case 0x35:
						sourceTxt = GetSourceTxt(193);
						break;

					case 0x36:
						sourceTxt = GetSourceTxt(194);
						break;

					case 0x40:
						sourceTxt = GetSourceTxt(195);
						break;

					case 0x41:
						sourceTxt = GetSourceTxt(196);
						break;

					case 0x42:
						sourceTxt = GetSourceTxt(197);
						break;

					case 0x43:
						sourceTxt = GetSourceTxt(198);
						break;

					case 0x44:
						sourceTxt = GetSourceTxt(199);
						break;

					case 0x50:
						sourceTxt = GetSourceTxt(200);
						break;

					case 0x51:
						sourceTxt = GetSourceTxt(201);
						break;

					case 0x52:
						sourceTxt = GetSourceTxt(202);
						break;

					case 0x53:
						sourceTxt = GetSourceTxt(203);
						break;

					case 0x54:
						sourceTxt = GetSourceTxt(204);
						break;

					case 0x55:
						sourceTxt = GetSourceTxt(205);
						break;

					case 0xF1:
						sourceTxt = GetSourceTxt(206);
						break;
					case 0xF2:
						sourceTxt = GetSourceTxt(206);
						break;

					case 0xF3:
						sourceTxt = GetSourceTxt(207);
						break;

					default:
						sourceTxt = "";
						return sourceTxt;
				}
				return sourceTxt;

			}
		}

		#endregion

		#region Private properties

		/// <summary>
		/// Faults fault type.
		/// </summary>
		internal bool VseFaultBitSet
		{
			get
			{
				// Bit 7 of Ftype marks a VSE fault; it selects how Subcode is read in every
				// property above.
				if ((Ftype & 0x80) != 0)
					return true;
				else
					return false;
			}
		}
		/// <summary>
		/// Faults subcode information exits.
		/// </summary>
		internal bool SubcodeInformationBitSet
		{
			get
			{
				// Bit 5 of Ftype marks a valid subcode for non-VSE faults; when it is clear,
				// subcode, module and submodule read as 0.
				if ((Ftype & 0x20) != 0)
					return true;
				else
					return false;
			}
		}
		/// <summary>
		/// Fault and message, system fault bit, bit 3.
		/// Standard module: bit 3 is always 0. 
		/// Safety module: bit 3 is set if a VSE system fault has occured.
		/// </summary>
		internal bool SystemFaultBitSet
		{
			get
			{
				// Bit 15 of Subcode. It is only checked together with the VSE bit.
				if ((Subcode & 0x8000) != 0)
					return true;
				else
					return false;
			}
		}
		#endregion

	}

	/// <summary>
	/// Fault structure for NX time.
	/// </summary>
	public class FaultTime : DataPointerBase, IFaultStructureTime
	{
		/// <summary>
		/// Five 16-bit fields, so the time block is 10 bytes, matching the gap between offsets 18
		/// and 28 in the fault record.
		/// </summary>
		private const int Size = 10;
		#region Constructors
		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="data">Data of fault.</param>
		/// <param name="offset">Offset of fault data.</param>
		public FaultTime(byte[] data = null, int offset = 0, bool isLittleEndian = false)
			: base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian)
		{
		}
		#endregion

		#region Properties

		/// <summary>
		/// Year time for fault.
		/// </summary>
		public ushort Year
		{
			get
			{
				return CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
		}

		/// <summary>
		/// Day time for fault.
		/// </summary>
		public ushort Day
		{
			get
			{
				return CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian); }
		}

		/// <summary>
		/// Hour time for fault.
		/// </summary>
		public ushort Hour
		{
			get
			{
				return CustomBitConverter.ToUInt16(ar, Offset + 4, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian); }
		}

		/// <summary>
		/// Minute time for fault.
		/// </summary>
		public ushort Minute
		{
			get
			{
				return CustomBitConverter.ToUInt16(ar, Offset + 6, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 6, value, IsLittleEndian); }
		}

		/// <summary>
		/// Second time for fault.
		/// </summary>
		public ushort Second
		{
			get
			{
				return CustomBitConverter.ToUInt16(ar, Offset + 8, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 8, value, IsLittleEndian); }
		}
		#endregion
	}

	/// <summary>
	/// Fault structure for NX date.
	/// </summary>
	public class FaultDate : DataPointerBase, IFaultStructureDate
	{
		/// <summary>
		/// Year (2 bytes) plus five 1-byte fields, a 2-byte millisecond at 7 and a reserved byte at
		/// 9 make 10 bytes.
		/// </summary>
		private const int Size = 10;
		#region Constructors
		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="data">Data of fault.</param>
		/// <param name="offset">Offset of fault data.</param>
		public FaultDate(byte[] data = null, int offset = 0, bool isLittleEndian = false)
			: base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian)
		{
		}
		#endregion 

		#region Properties

		/// <summary>
		/// Year for fault event.
		/// </summary>
		public ushort Year
		{
			get
			{
				return CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
		}

		/// <summary>
		/// Month for fault event.
		/// </summary>
		public byte Month
		{
			get
			{
				return CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian); }
		}

		/// <summary>
		/// Day for fault event.
		/// </summary>
		public byte Day
		{
			get
			{
				return CustomBitConverter.ToByte(ar, Offset + 3, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 3, value, IsLittleEndian); }
		}

		/// <summary>
		/// Hour for fault event.
		/// </summary>
		public byte Hour
		{
			get
			{
				return CustomBitConverter.ToByte(ar, Offset + 4, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian); }
		}

		/// <summary>
		/// Minute for fault event.
		/// </summary>
		public byte Minute
		{
			get
			{
				return CustomBitConverter.ToByte(ar, Offset + 5, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 5, value, IsLittleEndian); }
		}

		/// <summary>
		/// Second for fault event.
		/// </summary>
		public byte Second
		{
			get
			{
				return CustomBitConverter.ToByte(ar, Offset + 6, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 6, value, IsLittleEndian); }
		}

		/// <summary>
		/// millisecond for fault event.
		/// </summary>
		public ushort Millisecond
		{
			get
			{
				// Starts at offset 7, right after the one-byte Second; the record is packed
				// without padding.
				return CustomBitConverter.ToUInt16(ar, Offset + 7, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 7, value, IsLittleEndian); }
		}

		/// <summary>
		/// Reserved.
		/// </summary>
		public byte Reserved
		{
			get
			{
				return CustomBitConverter.ToByte(ar, Offset + 9, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 9, value, IsLittleEndian); }
		}
		#endregion 
	}

	/// <summary>
	/// Fault structure for NX data event.
	/// </summary>
	public class FaultDataEvent : DataPointerBase, IFaultStructureDataEvent
	{
		/// <summary>
		/// Nine 2- or 1-byte fields packed to 18 bytes, matching the gap between offsets 28 and 46
		/// in the fault record.
		/// </summary>
		private const int Size = 18;
		#region Constructors
		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="data">Data of fault.</param>
		/// <param name="offset">Offset of fault data.</param>
		public FaultDataEvent(byte[] data = null, int offset = 0, bool isLittleEndian = false)
			: base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian)
		{
		}
		#endregion

		#region Properties

		/// <summary>
		/// Output frequency of the motor during the fault.
		/// </summary>
		public short FreqOut
		{
			get
			{
				return CustomBitConverter.ToInt16(ar, Offset, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
		}

		/// <summary>
		/// Output frequency format.
		/// </summary>
		public byte FreqFormat
		{
			get
			{
				// A format byte follows each value it describes, so MotorCurrent starts at the odd
				// offset 3.
				return CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian); }
		}

		/// <summary>
		/// Current value in the motor during the fault. 
		/// </summary>
		public ushort MotorCurrent
		{
			get
			{
				return CustomBitConverter.ToUInt16(ar, Offset + 3, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 3, value, IsLittleEndian); }
		}

		/// <summary>
		/// Current value format.
		/// </summary>
		public byte CurrentFormat
		{
			get
			{
				return CustomBitConverter.ToByte(ar, Offset + 5, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 5, value, IsLittleEndian); }
		}

		/// <summary>
		/// Voltag in the motor during the fault.
		/// </summary>
		public ushort MotorVoltage
		{
			get
			{
				return CustomBitConverter.ToUInt16(ar, Offset + 6, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 6, value, IsLittleEndian); }
		}

		/// <summary>
		/// Output power of the motor during the fault. 
		/// </summary>
		public short MotorPower
		{
			get
			{
				return CustomBitConverter.ToInt16(ar, Offset + 8, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 8, value, IsLittleEndian); }
		}

		/// <summary>
		/// Output torque of the motor during the fault.
		/// </summary>
		public short MotorTorque
		{
			get
			{
				return CustomBitConverter.ToInt16(ar, Offset + 10, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 10, value, IsLittleEndian); }
		}

		/// <summary>
		/// Status of the motor at the fault respectively: 
		/// bit 0: motor ready
		/// bit 01 or bit 03	
		/// bit 0: turned on
		/// bit 01 or bit 03
		/// bit 7: jog request //Not applicable for NX
		/// bit 02 or bit 03
		/// bit 8: Jog active //Not applicable for NX
		/// bit 09: enabled output voltage
		///     or no DC-brake
		///     or no ramp active
		/// bit 10 to 15: no meaning
		/// 
		/// bit 0: motor ready
		/// bit 1: motor turned on
		/// bit 2: rotation direction
		///      1: right
		///      0: left
		/// bit 3: fault
		/// bit 4: warning
		/// bit 5: at reference
		/// bit 6: zero speed
		/// </summary>
		public ushort MCStatus
		{
			get
			{
				return CustomBitConverter.ToUInt16(ar, Offset + 12, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 12, value, IsLittleEndian); }
		}

		/// <summary>
		/// Motor ready.
		/// </summary>		
		public bool Ready
		{
			get
			{
				// Convert.ToBoolean on an int is true for any nonzero value, so each flag reads
				// its own single bit of MCStatus.
				return Convert.ToBoolean(this.MCStatus & 0x0001);
			}
		}

		/// <summary>
		/// Motor turned on.
		/// </summary>
		public bool Run
		{
			get
			{
				return Convert.ToBoolean(this.MCStatus & 0x0002);
			}
		}

		/// <summary>
		/// rotation direction. 1: right 0: left.
		/// </summary>
		public bool Direction
		{
			get
			{
				return Convert.ToBoolean(this.MCStatus & 0x0004);
			}
		}

		/// <summary>
		/// Fault.
		/// </summary>
		public bool Fault
		{
			get
			{
				return Convert.ToBoolean(this.MCStatus & 0x0008);
			}
		}

		/// <summary>
		/// Warning.
		/// </summary>
		public bool Warning
		{
			get
			{
				return Convert.ToBoolean(this.MCStatus & 0x0010);
			}
		}

		/// <summary>
		/// Indicates whether the drive speed controller is at its reference speed.
		/// The speed controller is at its reference speed when its speed feedback is equal to or greater than its reference speed.
		/// </summary>
		public bool AtReference
		{
			get
			{
				return Convert.ToBoolean(this.MCStatus & 0x0020);
			}
		}
		
		/// <summary>
		///  Indicates whether the drive is running below its low speed limit and its output state indicates zero speed.
		/// </summary>
		public bool ZeroSpeed
		{
			get
			{
				return Convert.ToBoolean(this.MCStatus & 0x0040);
			}
		}

		/// <summary>
		/// DC voltage in the intermediate circuit during the fault.
		/// </summary>
		public ushort DCVoltage
		{
			get
			{
				return CustomBitConverter.ToUInt16(ar, Offset + 14, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 14, value, IsLittleEndian); }
		}

		/// <summary>
		/// Actual temperature of the power unit during the fault in degrees Celsius. 
		/// </summary>
		public short UnitTemperature
		{
			get
			{
				return CustomBitConverter.ToInt16(ar, Offset + 16, IsLittleEndian);
			}
			set { CustomBitConverter.SetBytes(ar, Offset + 16, value, IsLittleEndian); }
		}
		#endregion
	}
}
