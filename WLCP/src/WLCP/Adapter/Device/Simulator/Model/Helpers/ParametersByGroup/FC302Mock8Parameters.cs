/*
 * Builds in-memory DorreviaParameter objects for the 8-xx parameter group of a simulated device,
 * with one static method per parameter and no fields, so the methods share no state and may be
 * called in any order. Each method passes the given parser straight to the constructor and fills
 * the rest through an object initializer. Option parameters keep the selected option's Name text
 * in Value, and integer parameters keep Value, Min and Max as strings. Array parameters put their
 * elements under DeviceValue.Values, with Count matching the number of entries. Methods appear in
 * the file in a different order from their identifiers, for example 8-13 after 8-91.
 */
using System;
using System.Collections.Generic;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers.ParametersByGroup
{
	/// <summary>
	/// Factory for mock parameters 8-xx. Each method's Identifier matches its name (Get801 gives
	/// "8-01"). Every call builds a new DorreviaParameter from the given parser, so callers may
	/// change the result without affecting later calls.
	/// </summary>
	public static class FC302Mock8Parameters
	{
		/// <summary>
		/// Value holds the Name text of the selected option, not its number. It must match one
		/// entry in ValueOptions exactly, here the first entry (0).
		/// </summary>
		public static DorreviaParameter Get801(IXmlParser parser)
		{
			// The object-initializer assignments run after the DorreviaParameter constructor has
			// finished with the parser, so each property set here replaces whatever the
			// constructor left in it.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-01",
				Name = "1289",
				Type = ParameterType.Options,
				DataType = FCDataType.ByteString,
				ConversionIndex = 1,
				Value = "Digital and ctrl.word",
				ValueOptions = new List<INameValuePair>
					{
						new NameValuePair()
						{
							// Option values run 0, 1, 2 with no gaps, in list order.
							Name = "Digital and ctrl.word",
							Value = 0
						},

						new NameValuePair()
						{
							Name = "Digital only",
							Value = 1
						},

						new NameValuePair()
						{
							Name = "Controlword only",
							Value = 2
						}
					},
				HelpText = "1290"
			};
		}

		/// <summary>
		/// The default "FC RS485" is the second option (Value 1), not the first. Value must track
		/// that option's Name if the list is edited.
		/// </summary>
		public static DorreviaParameter Get802(IXmlParser parser)
		{
			// Same structure, DataType and ConversionIndex as 8-01; only the strings and the
			// chosen default differ.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-02",
				Name = "1285",
				Type = ParameterType.Options,
				DataType = FCDataType.ByteString,
				ConversionIndex = 1,
				Value = "FC RS485",
				ValueOptions = new List<INameValuePair>
					{
						new NameValuePair()
						{
							// Each option's Value equals its position in the list: None at 0, FC
							// RS485 at 1, FC USB at 2.
							Name = "None",
							Value = 0
						},

						new NameValuePair()
						{
							Name = "FC RS485",
							Value = 1
						},

						new NameValuePair()
						{
							Name = "FC USB",
							Value = 2
						}
					},
				HelpText = "1286"
			};
		}

		/// <summary>
		/// Two-option parameter whose default is the first option, "FC profile" (Value 0). As in
		/// 8-01, Value must stay equal to one option's Name text, character for character.
		/// </summary>
		public static DorreviaParameter Get810(IXmlParser parser)
		{
			// Built the same way as 8-01 and 8-02: ByteString data with ConversionIndex 1 and
			// options numbered from 0.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-10",
				Name = "3582",
				Type = ParameterType.Options,
				DataType = FCDataType.ByteString,
				ConversionIndex = 1,
				Value = "FC profile",
				ValueOptions = new List<INameValuePair>
					{
						new NameValuePair()
						{
							// Only two entries, numbered 0 and 1, so any selection outside this
							// pair has no matching option.
							Name = "FC profile",
							Value = 0
						},

						new NameValuePair()
						{
							Name = "PROFIdrive profile",
							Value = 1
						}
					},
				HelpText = "3583"
			};
		}

		/// <summary>
		/// Read-only integer with no limits set.
		/// </summary>
		public static DorreviaParameter Get831(IXmlParser parser)
		{
			// Value is stored as text even though Type is Integer. "1" lies well inside the Int16
			// range of -32768 to 32767.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-31",
				Name = "941",
				Type = ParameterType.Integer,
				DataType = FCDataType.Int16,
				ConversionIndex = 1,
				Value = "1",
				IsReadOnly = true,
				HelpText = "942"
			};
		}

		/// <summary>
		/// Read-only, with no Min, Max or options, so the value is only shown, never edited.
		/// </summary>
		public static DorreviaParameter Get832(IXmlParser parser)
		{
			// Unlike 8-31, Value here carries a unit word inside the string itself, and the Unit
			// property is left unset.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-32",
				Name = "945",
				Type = ParameterType.Integer,
				DataType = FCDataType.Int16,
				ConversionIndex = 1,
				Value = "9600 Baud",
				IsReadOnly = true,
				HelpText = "946"
			};
		}

		/// <summary>
		/// Three-option parameter whose default is the first entry, "Standard telegram 1" (Value
		/// 0).
		/// </summary>
		public static DorreviaParameter Get840(IXmlParser parser)
		{
			return new DorreviaParameter(parser)
			{
				Identifier = "8-40",
				Name = "4186",
				Type = ParameterType.Options,
				DataType = FCDataType.ByteString,
				ConversionIndex = 1,
				Value = "Standard telegram 1",
				ValueOptions = new List<INameValuePair>
					{
						new NameValuePair()
						{
							// The option numbers 0, 1 and 2 follow list order, even though the
							// option names themselves are not numbered consecutively.
							Name = "Standard telegram 1",
							Value = 0
						},

						new NameValuePair()
						{
							Name = "Custom telegram 1",
							Value = 1
						},

						new NameValuePair()
						{
							Name = "Custom telegram 3",
							Value = 2
						}
					},
				HelpText = "4187"
			};
		}

		/// <summary>
		/// 8-50 and 8-51 share the same four options and default. Only Identifier, Name and
		/// HelpText differ. The default is the last option (3).
		/// </summary>
		public static DorreviaParameter Get850(IXmlParser parser)
		{
			// The selection is held by the Name "Logic OR", not by the number 3. Reordering the
			// list keeps the selection, but renaming that option means changing Value as well.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-50",
				Name = "949",
				Type = ParameterType.Options,
				DataType = FCDataType.ByteString,
				ConversionIndex = 1,
				Value = "Logic OR",
				ValueOptions = new List<INameValuePair>
					{
						new NameValuePair()
						{
							// Option numbers 0 to 3 follow list order. To keep 8-50 and 8-51
							// identical, any change to one list has to be copied into the other.
							Name = "Digital input",
							Value = 0
						},
						new NameValuePair()
						{
							Name = "Bus",
							Value = 1
						},

						new NameValuePair()
						{
							Name = "Logic AND",
							Value = 2
						},

						new NameValuePair()
						{
							Name = "Logic OR",
							Value = 3
						}
					},
				HelpText = "950"
			};
		}
		/// <summary>
		/// Builds its own options list rather than sharing the one from Get850. Editing one
		/// parameter's ValueOptions at runtime therefore leaves the other untouched.
		/// </summary>
		public static DorreviaParameter Get851(IXmlParser parser)
		{
			// Type, DataType, ConversionIndex and Value are the same as in 8-50; only the
			// identifying strings change.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-51",
				Name = "953",
				Type = ParameterType.Options,
				DataType = FCDataType.ByteString,
				ConversionIndex = 1,
				Value = "Logic OR",
				ValueOptions = new List<INameValuePair>
					{
						new NameValuePair()
						{
							Name = "Digital input",
							Value = 0
						},
						new NameValuePair()
						{
							Name = "Bus",
							Value = 1
						},

						new NameValuePair()
						{
							Name = "Logic AND",
							Value = 2
						},

						new NameValuePair()
						{
							Name = "Logic OR",
							Value = 3
						}
					},
				HelpText = "954"
			};
		}
		/// <summary>
		/// Read-only integer with a default of "0" and no limits.
		/// </summary>
		public static DorreviaParameter Get880(IXmlParser parser)
		{
			// Set up like 8-31 except for the default "0" and its own Name and HelpText strings.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-80",
				Name = "1561",
				Type = ParameterType.Integer,
				DataType = FCDataType.Int16,
				ConversionIndex = 1,
				Value = "0",
				IsReadOnly = true,
				HelpText = "1562"
			};
		}
		/// <summary>
		/// Writable integer with limits and a unit. IsReadOnly is not assigned here, unlike in
		/// 8-31, 8-32 and 8-80.
		/// </summary>
		public static DorreviaParameter Get890(IXmlParser parser)
		{
			// Min, Max and Value are all strings. The default 100 lies inside 0..3600, and 3600
			// also fits in Int16.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-90",
				Name = "3810",
				Type = ParameterType.Integer,
				DataType = FCDataType.Int16,
				ConversionIndex = 1,
				Value = "100",
				Min = "0",
				Max = "3600",
				Unit = "RPM",
				HelpText = "3811"
			};
		}
		/// <summary>
		/// Same limits and unit as 8-90, with a default of 200, still inside 0..3600.
		/// </summary>
		public static DorreviaParameter Get891(IXmlParser parser)
		{
			// Differs from 8-90 only in Identifier, Name, HelpText and the default value.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-91",
				Name = "3814",
				Type = ParameterType.Integer,
				DataType = FCDataType.Int16,
				ConversionIndex = 1,
				Value = "200",
				Min = "0",
				Max = "3600",
				Unit = "RPM",
				HelpText = "3815"
			};
		}

		/// <summary>
		/// Every element is four bytes long and no two are equal. HelpText repeats the same
		/// two-part sentence six times, giving one long string.
		/// </summary>
		public static DorreviaParameter Get813(IXmlParser parser)
		{
			// No Value or ValueOptions are set; the elements live only in DeviceValue.Values.
			// Count is 5, equal to the number of entries listed below. "Values = { ... }" has no
			// "new", so it calls Add on the collection the DeviceParameterValue constructor has
			// already created, and it depends on that collection being non-null.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-13",
				Name = "TimeDifference Array",
				DataType = FCDataType.TimeDifference,
				IsReadOnly = false,
				Type = ParameterType.Time,
				IsArray = true,
				HelpText = "Enter the jog speed. This is a fixed jog speed activated " +
						   "via the serial port or fieldbus option." +
						   "Enter the jog speed. This is a fixed jog speed activated " +
						   "via the serial port or fieldbus option." +
						   "Enter the jog speed. This is a fixed jog speed activated " +
						   "via the serial port or fieldbus option." +
						   "Enter the jog speed. This is a fixed jog speed activated " +
						   "via the serial port or fieldbus option." +
						   "Enter the jog speed. This is a fixed jog speed activated " +
						   "via the serial port or fieldbus option." +
						   "Enter the jog speed. This is a fixed jog speed activated " +
						   "via the serial port or fieldbus option.",
				DeviceValue = new DeviceParameterValue()
				{
					Count = 5,
					Values =
					{
						new DeviceParameterValue()
						{
							// The five elements differ only in their second byte, which rises by
							// one from 143 to 147; the other three bytes are the same in every
							// element.
							ValueAsBinary = new byte[] { 160, 143, 175, 2 }
						},
						new DeviceParameterValue()
						{
							ValueAsBinary = new byte[] { 160, 144, 175, 2 }
						},
						new DeviceParameterValue()
						{
							ValueAsBinary = new byte[] { 160, 145, 175, 2 }
						},
						new DeviceParameterValue()
						{
							ValueAsBinary = new byte[] { 160, 146, 175, 2 }
						},
						new DeviceParameterValue()
						{
							ValueAsBinary = new byte[] { 160, 147, 175, 2 }
						}
					}
				}
			};
		}

		/// <summary>
		/// 8-14 and 8-15 use the same timestamp. Only Type differs (TimeOfDay here, Time in 8-15),
		/// so the same instant is offered without and with its date part. The DateTime is built
		/// without a kind, so it is DateTimeKind.Unspecified.
		/// </summary>
		public static DorreviaParameter Get814(IXmlParser parser)
		{
			// The timestamp is set through DeviceValue.ValueAsDateTime rather than through Value.
			// Count and Values are not set, and IsArray is not assigned.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-14",
				Name = "Time without Date",
				IsReadOnly = false,
				DataType = FCDataType.TimeDifference,
				Type = ParameterType.TimeOfDay,
				DeviceValue = new DeviceParameterValue()
				              {
				              	ValueAsDateTime = new DateTime(2017, 10, 11, 10, 0, 0)
				              },
				HelpText = ""
			};
		}

		/// <summary>
		/// Same timestamp as 8-14, exposed as Type Time so the date part is kept.
		/// </summary>
		public static DorreviaParameter Get815(IXmlParser parser)
		{
			// Builds its own DateTime from the same literal arguments as 8-14. Changing the
			// instant in one method does not change it in the other.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-15",
				Name = "Time with Date",
				IsReadOnly = false,
				DataType = FCDataType.TimeDifference,
				Type = ParameterType.Time,
				DeviceValue = new DeviceParameterValue()
				              {
				              	ValueAsDateTime = new DateTime(2017, 10, 11, 10, 0, 0)
				              },
				HelpText = ""
			};
		}

		/// <summary>
		/// Min and Max are written with two decimals to match DecimalCount 2. The element strings
		/// "10" to "50" carry no decimals but all lie within 0.00..200.00.
		/// </summary>
		public static DorreviaParameter Get816(IXmlParser parser)
		{
			// Integer array with DecimalCount 2 and unit GWh. Its elements are held as strings
			// rather than as bytes.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-16",
				Name = "Numeric Array",
				DataType = FCDataType.TimeDifference,
				IsReadOnly = false,
				Type = ParameterType.Integer,
				IsArray = true,
				Min = "0.00",
				Max = "200.00",
				DecimalCount = 2,
				Unit = "GWh",
				DeviceValue = new DeviceParameterValue()
				              {
				              	Count = 5,
				              	Values =
				              	                  {
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		// The element strings step by 10 from 10 to 50. The
				              	                  		// largest, 50, is well below the Max of 200.00.
				              	                  		ValueAsString = "10"
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsString = "20"
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsString = "30"
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsString = "40"
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsString = "50"
				              	                  	}
				              	                  }
				              }
			};
		}

		/// <summary>
		/// Same five strings as 8-16, but Type is Text, so the values are treated as plain text
		/// with no range or decimal handling.
		/// </summary>
		public static DorreviaParameter Get817(IXmlParser parser)
		{
			// Apart from Type Text and the absence of Min, Max, DecimalCount and Unit, the setup
			// matches 8-16, including DataType and Count 5.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-17",
				Name = "String Array",
				DataType = FCDataType.TimeDifference,
				IsReadOnly = false,
				Type = ParameterType.Text,
				IsArray = true,
				DeviceValue = new DeviceParameterValue()
				              {
				              	Count = 5,
				              	Values =
				              	                  {
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		// Same strings in the same order as the elements of
				              	                  		// 8-16.
				              	                  		ValueAsString = "10"
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsString = "20"
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsString = "30"
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsString = "40"
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsString = "50"
				              	                  	}
				              	                  }
				              }
			};
		}

		/// <summary>
		/// Array of option parameters in which each element carries its own ValueOptions and its
		/// selection in ValueAsString. Unlike the other array methods, DataType is not set.
		/// </summary>
		public static DorreviaParameter Get818(IXmlParser parser)
		{
			// Count 5 matches the five elements below. Both "Values = { ... }" and each element's
			// "ValueOptions = { ... }" add to collections created by the constructor, because
			// neither uses "new".
			return new DorreviaParameter(parser)
			{
				Identifier = "8-18",
				Name = "ChoiceList Array",
				IsReadOnly = false,
				Type = ParameterType.Options,
				IsArray = true,
				DeviceValue = new DeviceParameterValue()
				              {
				              	Count = 5,
				              	Values =
				              	                  {
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		// ValueAsString holds the option number ("1"), not
				              	                  		// the option name that the top-level Value holds in
				              	                  		// 8-01 to 8-51. Each element's number must appear in
				              	                  		// that element's own options.
				              	                  		ValueAsString = "1",
				              	                  		ValueOptions =
				              	                  		{
				              	                  			new NameValuePair()
				              	                  			{
				              	                  				// The third option's Name ends in a space, and that
				              	                  				// space is part of the text in every element that
				              	                  				// lists the option.
				              	                  				Name = "Bad Name",
				              	                  				Value = 0
				              	                  			},

				              	                  			new NameValuePair()
				              	                  			{
				              	                  				Name = "Good Name",
				              	                  				Value = 1
				              	                  			},

				              	                  			new NameValuePair()
				              	                  			{
				              	                  				Name = "Great Name ",
				              	                  				Value = 2
				              	                  			}
				              	                  		}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsString = "2",
				              	                  		ValueOptions =
				              	                  		{
				              	                  			new NameValuePair()
				              	                  			{
				              	                  				// This second element selects "2", which is the
				              	                  				// "Great Name " option in its list.
				              	                  				Name = "Bad Name",
				              	                  				Value = 0
				              	                  			},

				              	                  			new NameValuePair()
				              	                  			{
				              	                  				Name = "Good Name",
				              	                  				Value = 1
				              	                  			},

				              	                  			new NameValuePair()
				              	                  			{
				              	                  				Name = "Great Name ",
				              	                  				Value = 2
				              	                  			}
				              	                  		}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsString = "1",
				              	                  		ValueOptions =
				              	                  		{

				              	                  			new NameValuePair()
				              	                  			{
				              	                  				// This element leaves out the option with Value 0.
				              	                  				// Its selected "1" is still present, so the
				              	                  				// selection stays within its own list.
				              	                  				Name = "Good Name",
				              	                  				Value = 1
				              	                  			},

				              	                  			new NameValuePair()
				              	                  			{
				              	                  				Name = "Great Name ",
				              	                  				Value = 2
				              	                  			}
				              	                  		}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsString = "0",
				              	                  		ValueOptions =
				              	                  		{
				              	                  			new NameValuePair()
				              	                  			{
				              	                  				// This fourth element is the only one that selects
				              	                  				// "0", the "Bad Name" option. The selections across
				              	                  				// the array run 1, 2, 1, 0, 2.
				              	                  				Name = "Bad Name",
				              	                  				Value = 0
				              	                  			},

				              	                  			new NameValuePair()
				              	                  			{
				              	                  				Name = "Good Name",
				              	                  				Value = 1
				              	                  			},

				              	                  			new NameValuePair()
				              	                  			{
				              	                  				Name = "Great Name ",
				              	                  				Value = 2
				              	                  			}
				              	                  		}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsString = "2",
				              	                  		ValueOptions =
				              	                  		{
				              	                  			new NameValuePair()
				              	                  			{
				              	                  				// This last element has a single option. Its
				              	                  				// selected "2" is that option's value.
				              	                  				Name = "Great Name ",
				              	                  				Value = 2
				              	                  			}
				              	                  		}
				              	                  	}
				              	                  }
				              }
			};
		}

		/// <summary>
		/// Elements have different lengths (3, 4, 2, 4 and 4 bytes), so code reading this array
		/// cannot assume a fixed element width.
		/// </summary>
		public static DorreviaParameter Get819(IXmlParser parser)
		{
			// Formatter is set to "." only in this method. Type is ByteString, and each element is
			// held as raw bytes.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-19",
				Name = "ByteString Array",
				DataType = FCDataType.TimeDifference,
				IsReadOnly = false,
				Type = ParameterType.ByteString,
				IsArray = true,
				Formatter = ".",
				DeviceValue = new DeviceParameterValue()
				              {
				              	Count = 5,
				              	Values =
				              	                  {
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		// Three bytes, shorter than the following element.
				              	                  		ValueAsBinary = new byte[] {10, 11, 12}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsBinary = new byte[] {13, 14, 15, 16}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsBinary = new byte[] {17, 18}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsBinary = new byte[] {19, 20, 21, 22}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsBinary = new byte[] {255, 255, 255, 00}
				              	                  	}
				              	                  }
				              }
			};
		}

		/// <summary>
		/// Elements here are six bytes long, unlike the four-byte elements of 8-13 and 8-21.
		/// </summary>
		public static DorreviaParameter Get820(IXmlParser parser)
		{
			return new DorreviaParameter(parser)
			{
				Identifier = "8-20",
				Name = "Date Array",
				DataType = FCDataType.TimeDifference,
				IsReadOnly = false,
				Type = ParameterType.Time,
				IsArray = true,
				DeviceValue = new DeviceParameterValue()
				              {
				              	Count = 5,
				              	Values =
				              	                  {
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		// The five elements share their last four bytes and
				              	                  		// change only in the second byte, which rises by one
				              	                  		// from 47 to 51. Those last four bytes equal the
				              	                  		// first element of 8-13.
				              	                  		ValueAsBinary = new byte[] {34, 47, 160, 143, 175, 2}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsBinary = new byte[] {34, 48, 160, 143, 175, 2}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsBinary = new byte[] {34, 49, 160, 143, 175, 2}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsBinary = new byte[] {34, 50, 160, 143, 175, 2}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsBinary = new byte[] {34, 51, 160, 143, 175, 2}
				              	                  	}
				              	                  }
				              }
			};
		}

		/// <summary>
		/// TimeDate array of four-byte elements. 8-22 reuses the first element's bytes as a single
		/// value.
		/// </summary>
		public static DorreviaParameter Get821(IXmlParser parser)
		{
			return new DorreviaParameter(parser)
			{
				Identifier = "8-21",
				Name = "Difference Array",
				DataType = FCDataType.TimeDifference,
				IsReadOnly = false,
				Type = ParameterType.TimeDate,
				IsArray = true,
				DeviceValue = new DeviceParameterValue()
				              {
				              	Count = 5,
				              	Values =
				              	                  {
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		// Bytes one, three and four are the same in every
				              	                  		// element. The second byte rises by 16 each time:
				              	                  		// 159, 175, 191, 207, 223. The trailing comma after
				              	                  		// the last element is allowed in a C# collection
				              	                  		// initializer.
				              	                  		ValueAsBinary = new byte[] {160, 159, 175, 2}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsBinary = new byte[] {160, 175, 175, 2}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsBinary = new byte[] {160, 191, 175, 2}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsBinary = new byte[] {160, 207, 175, 2}
				              	                  	},
				              	                  	new DeviceParameterValue()
				              	                  	{
				              	                  		ValueAsBinary = new byte[] {160, 223, 175, 2}
				              	                  	},
				              	                  }
				              }
			};
		}

		/// <summary>
		/// Non-array twin of the first 8-21 element: same Type, DataType and bytes, with IsArray
		/// false.
		/// </summary>
		public static DorreviaParameter Get822(IXmlParser parser)
		{
			// Count and Values are left unset because IsArray is false, and the single value sits
			// directly in DeviceValue.ValueAsBinary. Name is a numeric string, as in the 8-0x to
			// 8-9x methods, but no HelpText is set.
			return new DorreviaParameter(parser)
			{
				Identifier = "8-22",
				Name = "2932",
				DataType = FCDataType.TimeDifference,
				IsReadOnly = false,
				Type = ParameterType.TimeDate,
				IsArray = false,
				DeviceValue = new DeviceParameterValue()
				              {
				              	ValueAsBinary = new byte[] {160, 159, 175, 2}
				              }
			};
		}
	}
}
