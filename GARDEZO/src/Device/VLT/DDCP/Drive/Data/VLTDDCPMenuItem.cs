/*
 * Represents one DDCP parameter as a menu item, deriving visibility, access type, attributes and
 * value kind from the static and dynamic parameter attributes. Texts come from a supplied text
 * response or, through text ids, from the language service. The value is read once from the cached
 * variable value service, and min and max are built from the dynamic limits. Choice lists come
 * from the static choices, filtered by a per-index visibility query to the data model service, and
 * are kept per array index. GetFormattedValue uses them to turn numbers into choice names, falling
 * back to the format string.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Core.Transport.DDCP.Language;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Variable.Formatting;
using MenuItemType = GARDEZO.Core.Drive.Data.MenuItemType;
using GARDEZO.Device.VLT.Common.Drive.Data;

namespace GARDEZO.Device.VLT.DDCP.Drive.Data
{
    public class VLTDDCPMenuItem : IMenuItem
    {
        private readonly IParameterTextIdResponse _parameterTextId;
        private readonly IParameterTextResponse _parameterText;
        /// <summary>
        /// When true, the item is visible regardless of its access level.
        /// </summary>
        private readonly bool _forceVisible;
        private readonly IReference _reference;
        private readonly IStaticParameterAttributes _staticParameterAttributes;
        private readonly IDynamicParameterAttributes _dynamicParameterAttributes;
        private readonly ICachedVariableValueService _cachedVariableValueService;
        private readonly ILanguageService _languageService;
        private readonly IDDCPDataModelService _dataModelService;
        private readonly bool _isLittleEndian;
        /// <summary>
        /// Passed as the array index to build a choice list without the per-index visibility query,
        /// so every choice stays visible.
        /// </summary>
        private const int IndexNotKnown = -1;
        /// <summary>
        /// Choice lists already built, keyed by array index (including IndexNotKnown); entries are
        /// never removed.
        /// </summary>
        private readonly Dictionary<int, IList<IConversionPair>> _conversionPairs = new Dictionary<int, IList<IConversionPair>>();

        public VLTDDCPMenuItem(IReference reference, IStaticParameterAttributes staticParameterAttributes, IDynamicParameterAttributes dynamicParameterAttributes, ICachedVariableValueService cachedVariableValueService, ILanguageService languageService, IDDCPDataModelService dataModelService, bool isLittleEndian = true, IParameterTextIdResponse parameterTextId = null,
            IParameterTextResponse parameterText = null, bool forceVisible = false)
        {
            _parameterTextId = parameterTextId;
            _parameterText = parameterText;
            _forceVisible = forceVisible;

            _reference = reference;
            _staticParameterAttributes = staticParameterAttributes;
            _dynamicParameterAttributes = dynamicParameterAttributes;
            _cachedVariableValueService = cachedVariableValueService;
            _languageService = languageService;
            _dataModelService = dataModelService;
            _isLittleEndian = isLittleEndian;
        }

        public bool IsMenu => false;

        /// <summary>
        /// Returns the reference for the menu item (parameter or submenu)
        /// </summary>
        public IReference Reference
        {
            get { return _reference; }
        }

        /// <summary>
        /// Returns the index in text format.
        /// </summary>
        public virtual string MenuIndex
        {
            get { return Identifier; }
        }

        public virtual bool IsVisible
        {
            // && binds tighter than ||, so the item is visible when forced, or when its access is
            // none of hidden, no access or password no-access.
            get { return _forceVisible || _dynamicParameterAttributes.ParameterAccess != GARDEZO.Core.Transport.DDCP.ParameterAccess.AtHidden && _dynamicParameterAttributes.ParameterAccess != GARDEZO.Core.Transport.DDCP.ParameterAccess.AtNoAccess && _dynamicParameterAttributes.ParameterAccess != ParameterAccess.PasswordSettingLcpNoAccess; }
        }

        /// <summary>
        /// Returns the text of the menu item
        /// </summary>
        /// <returns>String</returns>
        public virtual string Text
        {
            get
            {
                // A supplied text response wins over the text id; with neither, the result is
                // null. HelpText below follows the same order.
                if (_parameterText != null)
                {
                    return _parameterText.Text;
                }

                if (_parameterTextId != null)
                {
                    return _languageService.GetText(_parameterTextId.TextId);
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the help text for the menu item
        /// </summary>
        public virtual string HelpText
        {
            get
            {
                if (_parameterText != null)
                {
                    return _parameterText.HelpText;
                }

                if (_parameterTextId != null)
                {
                    return _languageService.GetText(_parameterTextId.HelpTextId);
                }

                return null;
            }
        }

        public Attributes Attributes
        {
            get
            {
                var tempAttributes = Attributes.None;

                // Both password access levels set PasswordProtected; a supplied text response adds
                // Dynamic.
                if (_dynamicParameterAttributes.ParameterAccess == ParameterAccess.PasswordSettingLcpNoAccess ||
                    _dynamicParameterAttributes.ParameterAccess == ParameterAccess.PasswordSettingLcpReadOnly)
                {
                    tempAttributes |= Attributes.PasswordProtected;
                }

                if (_parameterText != null)
                {
                    tempAttributes |= Attributes.Dynamic;
                }

                return tempAttributes;
            }
        }

        /// <summary>
        /// Returns the type of the menu item, Readonly or Parameter
        /// </summary>
        public MenuItemType Type
        {
            get
            {
                // Only read-write access makes the item editable; every other access level reads
                // as read-only.
                if (_dynamicParameterAttributes.ParameterAccess == ParameterAccess.AtReadwrite)
                    return MenuItemType.Parameter;
                else
                    return MenuItemType.ReadOnlyParameter;
            }
        }

        /// <summary>
        /// Returns the value type of the menu item, Numeric, ChoiceList or String
        /// </summary>
        public MenuItemValueType ValueType
        {
            get
            {
                // Numeric types become ChoiceList when array index 0 has a choice list; this call
                // builds and caches that list.
                if (FcTypeConverter.IsNumeric(DataType))
                {
                    if (GetChoiceList() == null)
                    {
                        return MenuItemValueType.Numeric;
                    }
                    return MenuItemValueType.ChoiceList;
                }
                else if (FcTypeConverter.IsStringType(DataType)) return MenuItemValueType.String;
                else return MenuItemValueType.Custom;
            }
        }

        public GARDEZO.Core.Common.Variable.IVariableValue Min
        {
            // A text id of 0 means no text. The limit is wrapped with the item's data type, byte
            // order and Format, and Max below does the same with the maximum.
            get { return new VLTStaticVariableValue((_staticParameterAttributes.MinTextId == 0?null:_languageService.GetText(_staticParameterAttributes.MinTextId)), DataType, _isLittleEndian, _dynamicParameterAttributes.ParameterMinLimit, 0, 0, Format); }
        }
        /// <summary>
        /// Returns the Maximum value of the menu item
        /// </summary>
        public GARDEZO.Core.Common.Variable.IVariableValue Max
        {
            get { return new VLTStaticVariableValue((_staticParameterAttributes.MaxTextId == 0?null:_languageService.GetText(_staticParameterAttributes.MaxTextId)), DataType, _isLittleEndian, _dynamicParameterAttributes.ParameterMaxLimit, 0, 0, Format); }
        }

        private GARDEZO.Core.Common.Variable.IVariableValue _value;

        public GARDEZO.Core.Common.Variable.IVariableValue Value
        {
            // The first non-null value is kept in _value and reused on later reads; a null result
            // is fetched again next time.
            get { return _value ?? (_value = _cachedVariableValueService.GetCachedVariableValue(Reference).Value); }
        }

        public GARDEZO.Core.Common.Variable.IVariableValue Default => null;

        /// <summary>
        ///  Returns the datatype of the parameter as a string
        /// </summary>
        public ushort DataType => (ushort) _staticParameterAttributes.DataType;

        /// <summary>
        /// Returns the unit of the menu item
        /// </summary>
        /// <returns>A string containing the unit of the menu item</returns>
        public string Unit
        {
            get { return _dynamicParameterAttributes.UnitText; }
        }

        /// <summary>
        /// Returns the identifer for the menu item as a string
        /// </summary>
        /// <returns>String</returns>
        public string Identifier
        {
            get
            {
                return _reference.ParameterOrMenuNumber + "";
            }
        }

        private IParameterChoices GetParameterChoices(int arrayIndex = 0)
        {
            // Only parameters flagged as enumerated have per-index choices; others return null,
            // which keeps all choices visible.
            if ((_staticParameterAttributes.Flags & ParameterFlags.EnumeratedParameter) != ParameterFlags.EnumeratedParameter)
            {
                return null;
            }

            // The array index is cast to byte, so only 0 to 255 address distinct elements.
            var parameterReference =
                new GARDEZO.Communication.DDCP.DataModel.ParameterReference(_reference.ParameterOrMenuNumber,
                    (byte) arrayIndex, _reference.ParameterSetup);

            var choiceLists = _dataModelService.GetParameterChoices(new List<IParameterReference>
            {
                parameterReference
            });

            // Only the first returned choice set is used; a null or empty answer yields null.
            if (choiceLists != null && choiceLists.Count > 0)
                return choiceLists[0];
            
            return null;
        }

        /// <summary>
        /// Returns all the choices of a menu item. This only matters for the Choice List menu item
        /// </summary>
        /// <returns>List of ConversionPairs (choices)</returns>
        public IList<IConversionPair> GetChoiceList(int arrayIndex = 0)
        {
            // Lists are cached per array index. A parameter without static choices returns null
            // without caching.
            if(_conversionPairs.ContainsKey(arrayIndex))
            {
                return _conversionPairs[arrayIndex];
            }

            if (_staticParameterAttributes.ChoiceList == null)
            {
                return null;
            }
                
            var conversionPairList = new List<IConversionPair>();

            IParameterChoices parameterChoices = null;

            if (arrayIndex != IndexNotKnown)
            {
                parameterChoices = GetParameterChoices(arrayIndex);
            }

            // The position in the static list is the choice number passed to the visibility query:
            // the first choice is checked as 0, the second as 1.
            ushort counter = 0;

            foreach (var choice in _staticParameterAttributes.ChoiceList)
            {
                var choiceIsVisible = true;

                if (parameterChoices != null)
                {
                    choiceIsVisible = parameterChoices.GetIsVisible(counter, 0);
                }

                // The last flag is true only for parameter number 1.
                conversionPairList.Add(new VLTDDCPConversionPair(choice, _languageService, choiceIsVisible, _reference.ParameterOrMenuNumber == 1));

                counter++;
            }

            _conversionPairs.Add(arrayIndex, conversionPairList);

            return conversionPairList;
        }

        public string Format
        {
            get
            {
                // An octet separator takes precedence, then any non-decimal display format code.
                // Decimal parameters return the negated scale as text, so a scale of 2 gives "-2".
                if (_staticParameterAttributes.OctetSeparator != null)
                {
                    return _staticParameterAttributes.OctetSeparator;
                }
                else if (_staticParameterAttributes.DisplayFormat != DisplayFormat.Decimal)
                {
                    return ConvertDisplayFormat(_staticParameterAttributes.DisplayFormat);
                }
                else
                {
                    var temp = _staticParameterAttributes.Scale * -1;
                    return temp.ToString();
                }
            }
        }

        private string ConvertDisplayFormat(DisplayFormat format)
        {
            // Display formats not listed here map to null.
            switch (format)
            {
                case DisplayFormat.Binary:
                    return "BIN";
                case DisplayFormat.Hex:
                    return "HEX";
                case DisplayFormat.D:
                    return "D";
                case DisplayFormat.Dhm:
                    return "DHM";
                case DisplayFormat.Dhms:
                    return "DHMS";
                case DisplayFormat.Dhmw:
                    return "DHMW";
                case DisplayFormat.Hm:
                    return "HM";
                case DisplayFormat.Hms:
                    return "HMS";
                case DisplayFormat.Hmsms:
                    return "HMSMS";
                default:
                    return null;
            }
        }

        public byte NumberOfDecimals => _staticParameterAttributes.Scale;       

        /// <summary>
        /// Return a formatted string of the value of a menu detail
        /// </summary>
        /// <param name="value">The type of the detail</param>
        /// <returns>A formatted string of the detail value</returns>
        public string GetFormattedValue(MenuItemProperty value)
        {
            IVariableValue property = null;
            switch (value)
            {
                case MenuItemProperty.Value:
                    property = Value;
                    break;
                case MenuItemProperty.Max:
                    property = Max;
                    break;
                case MenuItemProperty.Min:
                    property = Min;
                    break;
            }

            // Properties other than Value, Max and Min, or a null value, give null.
            if (property == null)
            {
                return null;
            }

            // Uses the list built with IndexNotKnown, so no choice is filtered out by visibility.
            return GetFormattedValue(property, GetChoiceList(IndexNotKnown), Format);
        }

        private string GetFormattedValue(IVariableValue property, IEnumerable<IConversionPair> choices, string format = null)
        {
            if (choices != null)
            {
                // Each element is matched against every choice, and each matching name is added in
                // quotes. Elements without a match add nothing, so values 1 and 3 with choices
                // 1=Off and 3=On give {"Off","On"}.
                if (property.Count > 0)
                {
                    string formattedString = "{";
                    for (int j = 0; j < property.Count; j++)
                    {
                        foreach (var conversion in choices)
                        {
                            if (property[j] != null && (conversion.Value == CustomBitConverter.ToInt32(property[j].ValueAsDouble)))
                            {
                                formattedString += string.Format("\"{0}\",", conversion.Name);
                            }
                        }
                    }
                    return string.Format("{0}}}", formattedString.Remove(formattedString.Length - 1));
                }

                // A scalar returns the first choice whose value equals the converted number; with
                // no match it falls through to plain formatting with Format.
                foreach (var conversion in choices)
                {
                    if (conversion.Value == CustomBitConverter.ToInt32(property.ValueAsDouble))
                    {
                        return conversion.Name;
                    }
                }
            }
            else
            {
                // Without choices, the caller's format is used; the public overload passes Format
                // here.
                return property.GetFormattedValue(format);
            }

            return property.GetFormattedValue(Format);
        }
    }
}
