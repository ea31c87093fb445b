using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.Device.V100.Variable;
using IVariableValue = GARDEZO.Core.Common.Variable.IVariableValue;

namespace GARDEZO.Device.V100.Variable.Formatting
{
    public class V100FormattedVariableValue : V100VariableValue
    {
        /// <summary>
        /// Looked up from the service by data type on every access, so layout and format string
        /// follow whatever the service returns at that moment.
        /// </summary>
        private IVariableValueFormatter Formatter => VariableValueFormatterService.GetVariableValueFormatter(DataType);

        public V100FormattedVariableValue(ushort dataType, IExtendedVariableValueFormatterService variableValueFormatterService, IReferenceFactory referenceFactory,
            byte[] data = null, int offset = 0, bool isLittleEndian = true, int size = 0, string defaultFormatter = null)
            : base(dataType, referenceFactory, variableValueFormatterService, data, offset, isLittleEndian, size, defaultFormatter)
        {
        }

        /// <summary>
        /// Byte size is derived from the layout rather than from the size passed to the
        /// constructor.
        /// </summary>
        protected override int Size => GetSize(Formatter);

        public override IVariableValue this[int index] => GetMember(index);

        public override IVariableValue this[string member] => GetMember(FindIndex(member));

        /// <summary>
        /// Reading yields the formatted text, since a composite has no single raw value; writing is
        /// refused and values must be set through members.
        /// </summary>
        public override object UnformattedValue
        {
            get { return GetFormattedValue(); }
            set { throw new NotImplementedException("Variable value cannot be set as string. Try editing value members instead!"); }
        }

        /// <summary>
        /// A table counts its repeated elements; a plain structure counts its members.
        /// </summary>
        public override int Count
        {
            get
            {
                if (!IsTableType(Formatter))
                {
                    return Formatter.Members.Count;
                }

                return Formatter.Members[0].TableSize;
            }
        }

        public override bool Contains(string name)
        {
            return FindIndex(name) != -1;
        }

        public override string GetFormattedValue(string formatter = null)
        {
            return GetFormattedValueOrMember(formatter);
        }

        internal string GetFormattedMember(int index, string formatter = null)
        {
            return GetFormattedValueOrMember(formatter, index);
        }

        /// <summary>
        /// Matches member names ignoring case and returns the position of the first match in the
        /// member list, or -1, which GetMember turns into an ArgumentException and Contains into
        /// false.
        /// </summary>
        private int FindIndex(string member)
        {
            foreach (var memberFormatter in Formatter.Members)
            {
                if (memberFormatter.MemberName.Equals(member, StringComparison.OrdinalIgnoreCase))
                {
                    return Formatter.Members.IndexOf(memberFormatter);
                }
            }

            return -1;
        }

        /// <summary>
        /// Sums member sizes for a structure, recursing into formatted member types, or multiplies
        /// one element size by TableSize for a table. Example: a table whose element type has an
        /// IEC size of 4 and TableSize 10 gives 40; a structure of two members with sizes 2 and 4
        /// gives 6.
        /// </summary>
        private int GetSize(IVariableValueFormatter formatter)
        {
            var size = 0;
            if (!IsTableType(formatter))
            {
                foreach (var member in formatter.Members)
                {
                    if (!IecTypeConverter.IsFormattedType((ushort) member.DataType))
                    {
                        size += IecTypeConverter.GetIecSize((ushort) member.DataType);
                    }
                    else
                    {
                        size += GetSize(VariableValueFormatterService.GetVariableValueFormatter((ushort) member.DataType));
                    }
                }
            }
            else
            {
                if (!IecTypeConverter.IsFormattedType((ushort) formatter.Members[0].DataType))
                {
                    size = IecTypeConverter.GetIecSize((ushort) formatter.Members[0].DataType)*
                           formatter.Members[0].TableSize;
                }
                else
                {
                    size = GetSize(VariableValueFormatterService.GetVariableValueFormatter((ushort) formatter.Members[0].DataType))*
                           formatter.Members[0].TableSize;
                }
            }

            return size;
        }

        /// <summary>
        /// Builds a child value over the same RawData: a nested formatted value when the member
        /// type is formatted, otherwise a member wrapper that remembers its index and this parent.
        /// </summary>
        private IVariableValue GetMember(int index)
        {
            if (index < 0)
            {
                throw new ArgumentException("Variable value member not found.");
            }

            // Structure members are located by the Offset stored in their description row.
            if (!IsTableType(Formatter)) //NOT TABLE
            {
                var member = Formatter.Members[index];
                return IecTypeConverter.IsFormattedType((ushort) member.DataType)
                    ? new V100FormattedVariableValue((ushort) member.DataType, VariableValueFormatterService, ReferenceFactory, RawData, RawDataOffset + member.Offset,
                        IsLittleEndian)
                    : new V100FormattedVariableValueMember(RawData, RawDataOffset + member.Offset, (ushort) member.DataType, index, this, VariableValueFormatterService, ReferenceFactory, IsLittleEndian);
            }

            var tmplMember = Formatter.Members[0];
            // Table elements are equally spaced, so the stride is total size over element count.
            // Example: Size 40 and TableSize 10 give a stride of 4, so index 3 starts at
            // RawDataOffset + 12.
            var valueSize = Size/tmplMember.TableSize;
            return IecTypeConverter.IsFormattedType((ushort) tmplMember.DataType)
                ? new V100FormattedVariableValue((ushort) tmplMember.DataType, VariableValueFormatterService, ReferenceFactory, RawData, RawDataOffset + (valueSize*index),
                    IsLittleEndian)
                : new V100FormattedVariableValueMember(RawData, RawDataOffset + (valueSize * index), (ushort) tmplMember.DataType, index, this, VariableValueFormatterService, ReferenceFactory, IsLittleEndian);
        }
        /// <summary>
        /// A layout counts as a table only when it has exactly one member and that member has a
        /// non-zero TableSize.
        /// </summary>
        private static bool IsTableType(IVariableValueFormatter formatter)
        {
            return formatter.Members.Count == 1 && formatter.Members[0].TableSize != 0;
        }

        /// <summary>
        /// Walks the format string once, copying literal characters and replacing each %[..][..]
        /// group with its rendered value. A '%' arms a group and a following '[' opens an element;
        /// text up to ']' becomes one descriptor entry, and consecutive bracketed entries join the
        /// same group. The group is rendered when the first non-bracket character after it arrives,
        /// or at the end of the string. When member is set, the method instead returns the rendered
        /// text of the first group whose M selector names that member.
        /// </summary>
        private string GetFormattedValueOrMember(string formatter = null, int? member = null)
        {
            if (formatter == null)
            {
                formatter = Formatter.FormatterString;
            }

            // No explicit or stored format string means no text at all.
            if (formatter == null)
            {
                return null;
            }

            var descriptor = new List<string>();
            var formatCutIndex = 0;
            var formattedString = string.Empty;
            var formatted = string.Empty;
            var insertPercentage = false;
            var insertValueDescriptor = false;
            foreach (var character in formatter)
            {
                // A non-bracket character after a closed element ends the group: render it, splice
                // it in at the position recorded when its last element closed, and disarm '%'.
                // Example: "V=%[M1] V" renders M1 when the space arrives, giving "V=" + value + "
                // V".
                if (character != ']' && character != '[' && !insertValueDescriptor && descriptor.Count > 0)
                {
                    int? returnMember;
                    var tmpValue = GetFormattedDescriptor(descriptor, out returnMember);
                    // In member mode a group selecting the requested member short-circuits the
                    // rest of the string.
                    if(returnMember != null && returnMember == member)
                    {
                        return tmpValue;
                    }
                    formattedString = formattedString.Insert(formatCutIndex, tmpValue);
                    descriptor.Clear();
                    insertPercentage = false;
                }
                switch (character)
                {
                    case '[':
                        // Without a preceding '%', a '[' is copied as literal text.
                        if (insertPercentage)
                        {
                            insertValueDescriptor = true;
                            continue;
                        }
                        break;
                    case ']':
                        if (insertValueDescriptor)
                        {
                            descriptor.Add(formatted);
                            insertValueDescriptor = false;
                            formatCutIndex = formattedString.Length;
                            formatted = string.Empty;
                            continue;
                        }
                        break;
                    // The first '%' is swallowed and arms a group; a second '%' right after
                    // disarms it and is copied, so "%%" yields a single literal '%'.
                    case '%':
                        insertPercentage = !insertPercentage;
                        if(insertPercentage)
                            continue;
                        break;
                    default:
                        if (insertValueDescriptor)
                        {
                            formatted += character;
                            continue;
                        }
                        break;
                }

                formattedString += character;
            }

            // A group at the very end of the string has no following character to trigger it, so
            // it is rendered here.
            if (descriptor.Count > 0)
            {
                int? returnMember;
                var tmpValue = GetFormattedDescriptor(descriptor, out returnMember);
                if (returnMember != null && returnMember == member)
                {
                    return tmpValue;
                }
                formattedString = formattedString.Insert(formatCutIndex, tmpValue);
            }

            // When no group selects the requested member, its raw value text is returned.
            if (member != null)
            {
                return GetMember(member.Value).UnformattedValue?.ToString();
            }

            return formattedString;
        }

        /// <summary>
        /// Applies the elements of one group in order: M picks the member (1-based in the string,
        /// stored 0-based in member), T returns a text looked up by reference at once, C loads
        /// value-to-name conversion pairs, B a numeric base, F a formatter for nested formatted
        /// members, L width and truncation limits, and P a fill character. The member's value is
        /// then converted through a matching pair, the base, or its plain or nested formatting, and
        /// finally truncated or padded.
        /// </summary>
        private string GetFormattedDescriptor(IEnumerable<string> descriptor, out int? member)
        {
            member = null;
            string storedConvertion = null;
            short lengthToWidth = 0;
            short lengthToWidthFormatExceed = 0;
            var lengthToWidthEmptySpaceInsert = false;
            string resultFormatter = null;
            var fill = (char)0;
            byte bitReading = 0;
            IVariableValue storedValuePair = null;
            IEnumerable<IConversionPair> storedConversionPair = null;
            foreach (var item in descriptor)
            {
                fill = (char) 0;
                short raw1, raw2, raw3;
                ParseNumbersFromElement(item, out raw1, out raw2, out raw3);

                switch (item[0])
                {
                    case 'M':
                        member = raw1 - 1;
                        storedValuePair = GetMember(raw1 - 1);
                        break;
                    case 'T':
                        // T returns before the member check, so a group with T needs no M.
                        return VariableValueFormatterService.GetText(ReferenceFactory.CreateHmiMtrReference(raw1, raw2, raw3));
                    case 'U':
                        throw new NotImplementedException("Value element selector U not implemented!");
                    case 'L':
                        lengthToWidthEmptySpaceInsert = true;
                        lengthToWidth = raw1;
                        lengthToWidthFormatExceed = raw2;
                        break;
                    case 'C':
                        storedConversionPair = VariableValueFormatterService.GetConversionPairs(ReferenceFactory.CreateHmiMtrReference(raw1, raw2, 0));
                        break;
                    case 'F':
                        resultFormatter = VariableValueFormatterService.GetFormatter(ReferenceFactory.CreateHmiMtrReference(raw1, raw2, raw3));
                        break;
                    case 'P':
                        fill = (char)raw1;
                        break;
                    case 'B':
                        bitReading = (byte)raw1;
                        break;
                }
            }

            // Every group that does not return through T must name a member with M.
            if (storedValuePair == null)
            {
                throw new ArgumentException("Value formatter string invalid! Value member not found.");
            }

            // Conversion pairs take precedence over a B base; when several pairs share the value
            // the last match wins, and with no match the plain value is used.
            if (storedConversionPair != null)
            {
                foreach (var conversionPair in storedConversionPair)
                {
                    if (conversionPair.Value == Convert.ToInt32(storedValuePair.UnformattedValue))
                    {
                        storedConvertion = conversionPair.Name;
                    }
                }
            } else if (bitReading != 0)
            {
                // Convert.ToString with a base accepts only 2, 8, 10 or 16 and throws for other
                // bases. Example: value 10 with B16 gives "A".
                storedConvertion = Convert.ToString(Convert.ToInt64(storedValuePair.UnformattedValue), bitReading).ToUpper();
            }

            if(storedConvertion == null) //convertion not used. plain value
            {
                // F only affects members whose type is itself formatted; plain members use their
                // raw value text.
                storedConvertion = IecTypeConverter.IsFormattedType(storedValuePair.DataType) ? storedValuePair.GetFormattedValue(resultFormatter) : storedValuePair.UnformattedValue.ToString();
            }

            if (lengthToWidthEmptySpaceInsert)
            {
                // Text longer than the second L number is cut to that length, keeping the last
                // characters for non-string types and the first for strings. Example: "123456"
                // with L4,4 becomes "3456" for a numeric member.
                if (storedConvertion.Length > lengthToWidthFormatExceed)
                {
                    return !IecTypeConverter.IsStringType(storedValuePair.DataType)
                        ? storedConvertion.Substring(storedConvertion.Length - lengthToWidthFormatExceed)
                        : storedConvertion.Substring(0, lengthToWidthFormatExceed);
                }
                // Shorter text is padded to the first L number: strings to the right with spaces,
                // other types to the left with zeros, unless P set a fill. Example: 42 with L5,8
                // becomes "00042".
                if (storedConvertion.Length < lengthToWidth)
                {
                    if (IecTypeConverter.IsStringType(storedValuePair.DataType))
                    {
                        if (fill == 0)
                        {
                            fill = ' ';
                        }
                        return storedConvertion.PadRight(lengthToWidth, fill);
                    }

                    if (fill == 0)
                    {
                        fill = '0';
                    }
                    return storedConvertion.PadLeft(lengthToWidth, fill);
                }
            }

            return storedConvertion;
        }

        /// <summary>
        /// Strips every '=', drops the selector letter and splits the rest on commas. A first
        /// argument that is not a number becomes its first character's code, which is how P takes a
        /// fill character; the second and third must parse as numbers or short.Parse throws.
        /// Example: "L=5,8" gives 5, 8, 0.
        /// </summary>
        private void ParseNumbersFromElement(string value, out short out1, out short out2, out short out3)
        {
            out3 = out2 = out1 = 0;
            var arguments = value.Replace("=", "").Remove(0, 1).Split(','); //cut selector letter and split
            if (arguments.Length > 0 && !short.TryParse(arguments[0], out out1)) out1 = (short)arguments[0][0];
            if (arguments.Length > 1) out2 = short.Parse(arguments[1]);
            if (arguments.Length > 2) out3 = short.Parse(arguments[2]);
        }
    }

    /// <summary>
    /// Plain member of a formatted value; its raw value comes from the base class over the shared
    /// buffer, while its text is delegated to the parent.
    /// </summary>
    public class V100FormattedVariableValueMember : V100VariableValue
    {
        readonly int _index;
        readonly V100FormattedVariableValue _parent;

        internal V100FormattedVariableValueMember(byte[] data, int offset, ushort dataType, int index, V100FormattedVariableValue parent, IExtendedVariableValueFormatterService variableValueFormatterService, IReferenceFactory referenceFactory,
            bool isLittleEndian = true, int size = 0)
            : base(dataType, referenceFactory, variableValueFormatterService, data, offset, isLittleEndian, size)
        {
            _index = index;
            _parent = parent;
        }

        /// <summary>
        /// Delegates to the parent so the member shows as the parent's format string renders it, or
        /// as its raw value text when that string has no group for this index.
        /// </summary>
        public override string GetFormattedValue(string formatter = null)
        {
            return _parent.GetFormattedMember(_index, formatter);
        }
    }
}
