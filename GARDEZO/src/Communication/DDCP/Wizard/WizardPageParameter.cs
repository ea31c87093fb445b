using System.Collections.Generic;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP.Wizard;

namespace GARDEZO.Communication.DDCP.Wizard
{
    /// <summary>
    /// Implementation of IWizardPageParameter.
    /// </summary>
    public class WizardPageParameter : DataPointerBase, IWizardPageParameter
    {
        /// <summary>
        /// Create a new instance of the WizardPageParameter.
        /// </summary>
        /// <param name="data">Byte array of the portion of the message containing the parameter.</param>
        /// <param name="offset">Position in the byte array where the parameter begins.</param>
        /// <param name="isLittleEndian">Endianness of the byte array.</param>
        internal WizardPageParameter(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian) { }

        /// <summary>
        /// Computed size of the parameter in bytes. This is used to by the wizard page
        /// response collection of parameters in order to step through the structure.
        /// </summary>
        public int Length
        {
            get
            {
                // Every parameter begins with a 4 byte Value and the 1 byte Description, plus 4
                // bytes for TextId and HelpId when overridden.
                var length = 5 + (HasTextOverride ? 4 : 0);
                // The drive, integer range and choice list layouts are mutually exclusive; the
                // drive bit is tested first, so it takes precedence over the choice list bit.
                if (IsDriveParameter)
                {
                    // A drive parameter adds a 2 byte parameter number, and an array parameter a
                    // further 2 byte active index.
                    length += 2 + (IsArrayParameter ? 2 : 0);

                    if (HasChoicelistFilter)
                    {
                        // Each filter is a 1 byte length followed by that many bytes, so a choice
                        // list filter of 3 adds 4 bytes.
                        length += 1 + (ChoiceListFilterLength ?? 0);
                    }

                    if (HasArrayFilter)
                    {
                        length += 1 + (ArrayFilterLength ?? 0);
                    }
                }
                else if (!IsChoiceListParameter)
                {
                    // Integer range and unit list entries add MinValue, MaxValue and Scale of 4
                    // bytes each plus a 2 byte UnitTextId, giving 14.
                    length += 14;
                }
                else
                {
                    // A choice list adds a 1 byte count then 6 bytes per choice, a 4 byte value
                    // and a 2 byte textId; 3 choices add 1 + 18 = 19 bytes.
                    length += 1 + (ChoiceCount ?? 0) * sizeof(int) + (ChoiceCount ?? 0) * sizeof(ushort);
                }

                return length;
            }
        }

        /// <summary>
        /// The current value of the parameter, regardless of if it is a choicelist,
        /// unit or integer entry.
        /// </summary>
        public int Value => CustomBitConverter.ToInt32(ar, Offset, IsLittleEndian);
        /// <summary>
        /// Bitfield are used in order to provide more space for parameter definitions.
        /// 
        /// First bit:     1 = DeviceParam used
        /// Second bit:    0 = Original text is used
        ///                1 = TextId and HelpId given
        /// Third bit:     0 = No combiListFilter / fullList = 1
        ///                1 = CombiListFilter
        /// Fourth bit:    0 = no Array filter
        ///                1 = Array filter
        /// Fifth bit:     0 = Integer range or unit list parameter
        ///                1 = Choice list parameter.
        /// Sixth bit:     0 = Not an array of DeviceParams
        ///                1 = Array of DeviceParams
        /// Other bits:    reserved
        /// </summary>
        public byte Description => CustomBitConverter.ToByte(ar, Offset + 4, IsLittleEndian);

        /// <summary>
        /// Whether this parameter is a drive parameter or not.
        /// </summary>
        public bool IsDriveParameter => System.Convert.ToBoolean(Description & 0x01);
        /// <summary>
        /// Whether this parameter has a textId and helpId to be used.
        /// </summary>
        public bool HasTextOverride => System.Convert.ToBoolean((Description & 0x02) >> 1);
        /// <summary>
        /// Whether this parameter has a choicelist filter.
        /// </summary>
        public bool HasChoicelistFilter => System.Convert.ToBoolean((Description & 0x04) >> 2);
        /// <summary>
        /// Whether this parameter has an array filter.
        /// </summary>
        public bool HasArrayFilter => System.Convert.ToBoolean((Description & 0x08) >> 3);
        /// <summary>
        /// Whether this parameter is a choicelist. If false the parameter is either IntegerRange or UnitList.
        /// </summary>
        public bool IsChoiceListParameter => System.Convert.ToBoolean((Description & 0x10) >> 4);
        /// <summary>
        /// Whether this parameter is a DriveParameter that returns a device parameter for each
        /// entry in the related ParameterFilter.
        /// </summary>
        public bool IsArrayParameter => System.Convert.ToBoolean((Description & 0x20) >> 5);

        /// <summary>
        /// If HasTextOverride is true, provides a textId to be used for the parameter.
        /// </summary>
        public ushort? TextId => HasTextOverride ? CustomBitConverter.ToUInt16(ar, Offset + 5, IsLittleEndian) : null;
        /// <summary>
        /// If HasTextOverride is true, provides a helpId to be used for the parameter.
        /// </summary>
        public ushort? HelpId => HasTextOverride ? CustomBitConverter.ToUInt16(ar, Offset + 7, IsLittleEndian) : null;

        /// <summary>
        /// If IsDriveParameter is true, provides the parameter number (pxxx, sxxx, nxxx etc.) of the parameter.
        /// </summary>
        public ushort? ParameterNumber => IsDriveParameter ? CustomBitConverter.ToUInt16(ar, Offset + 5 + (HasTextOverride ? 4 : 0), IsLittleEndian) : null;
        /// <summary>
        /// If IsDriveParameter is true and IsArrayParameter is true, reports the active index
        /// of the array of parameters.
        /// </summary>
        public ushort? ActiveIndex => IsDriveParameter && IsArrayParameter ? CustomBitConverter.ToUInt16(ar, Offset + 7 + (HasTextOverride ? 4 : 0), IsLittleEndian) : null;

        /// <summary>
        /// If IsDriveParameter is true and HasChoicelistFilter is true, indicates
        /// the length of the filter applied to the parameter's choicelist.
        /// </summary>
        public byte? ChoiceListFilterLength => IsDriveParameter && HasChoicelistFilter ? CustomBitConverter.ToByte(ar, Offset + 7 + (HasTextOverride ? 4 : 0) + (IsArrayParameter ? 2 : 0), IsLittleEndian) : null;
        /// <summary>
        /// If ChoiceListFilterLength is not null, a list containing the filter to be
        /// applied to the parameter's full choicelist.
        /// </summary>
        public byte[] ChoiceListFilter => IsDriveParameter && HasChoicelistFilter ? CustomBitConverter.ToByteArray(ar, Offset + 8 + (HasTextOverride ? 4 : 0) + (IsArrayParameter ? 2 : 0), ChoiceListFilterLength ?? 0) : null;

        /// <summary>
        /// If IsDriveParameter is true and HasArrayFilter is true, indicates
        /// the length of the filter applied to the parameter's array of
        /// choicelists.
        /// </summary>
        public byte? ArrayFilterLength => IsDriveParameter && HasArrayFilter ? CustomBitConverter.ToByte(ar, Offset + 7 + (HasTextOverride ? 4 : 0) + (IsArrayParameter ? 2 : 0) + (HasChoicelistFilter ? (ChoiceListFilterLength ?? 0) + 1 : 0), IsLittleEndian) : null;
        /// <summary>
        /// If IsArrayParameter is true, a list containing the filter to be
        /// applied to the parameter's array of choicelists.
        /// </summary>
        public byte[] ArrayFilter => IsDriveParameter && HasArrayFilter ? CustomBitConverter.ToByteArray(ar, Offset + 8 + (HasTextOverride ? 4 : 0) + (IsArrayParameter ? 2 : 0) + (HasChoicelistFilter ? (ChoiceListFilterLength ?? 0) + 1 : 0), ArrayFilterLength ?? 0) : null;

        /// <summary>
        /// For integer range parameters, null terminated.
        /// </summary>
        public int? MinValue => !IsDriveParameter && !IsChoiceListParameter ? CustomBitConverter.ToInt32(ar, Offset + 5 + (HasTextOverride ? 4 : 0), IsLittleEndian) : null;
        /// <summary>
        /// For integer range parameters, null terminated.
        /// </summary>
        public int? MaxValue => !IsDriveParameter && !IsChoiceListParameter ? CustomBitConverter.ToInt32(ar, Offset + 9 + (HasTextOverride ? 4 : 0), IsLittleEndian) : null;
        /// <summary>
        /// For integer range parameters, indicates the scale to be applied to the integer range or unit list numbers.
        /// </summary>
        public int? Scale => !IsDriveParameter && !IsChoiceListParameter ? CustomBitConverter.ToInt32(ar, Offset + 13 + (HasTextOverride ? 4 : 0), IsLittleEndian) : null;
        /// <summary>
        /// For unit list parameters, the textId of the unit of measure to be displayed with the value.
        /// </summary>
        public ushort? UnitTextId => !IsDriveParameter && !IsChoiceListParameter ? CustomBitConverter.ToUInt16(ar, Offset + 17 + (HasTextOverride ? 4 : 0), IsLittleEndian) : null;

        /// <summary>
        /// For choicelist parameters, the number of choices and textIds in this parameter.
        /// </summary>
        public byte? ChoiceCount => IsChoiceListParameter ? CustomBitConverter.ToByte(ar, Offset + 5 + (HasTextOverride ? 4 : 0), IsLittleEndian) : null;
        /// <summary>
        /// For choicelist parameters, a collection of all the possible values and textIds
        /// for this choicelist parameter.
        /// </summary>
        public IList<IWizardPageParameterChoice> Choices
        {
            get
            {
                if (!IsChoiceListParameter)
                {
                    return null;
                }

                var choices = new List<IWizardPageParameterChoice>();
                // The loop steps 6 bytes per choice up to ChoiceCount times 6, so a count of zero
                // yields an empty list.
                for (var c = 0; c < ChoiceCount * sizeof(int) + ChoiceCount * sizeof(ushort); c += sizeof(int) + sizeof(ushort))
                {
                    // The 6 skips the 4 byte Value, the Description byte and the 1 byte
                    // ChoiceCount, so choices begin right after the count.
                    choices.Add(new WizardPageParameterChoice(ar, Offset + 6 + c + (HasTextOverride ? 4 : 0), IsLittleEndian));
                }

                return choices;
            }
        }
    }
}
