/*
 * Reads a converter parameter's description into a MenuItem, one attribute at a time.
 * GetMenuChildren issues a series of ReadAttribute calls, each a separate round trip through
 * IFcProtocol.ExecuteParameterCommand with the default timeout and its retries. It turns the raw
 * numeric Value of each reply into flags, limits, texts and a unit. CastValue reinterprets limit
 * and default values by the parameter's data type, and Units maps unit indices to display strings.
 */
using GARDEZO.Core.Transport.FC.DataModel;
using GARDEZO.Core.Transport.FC.Protocol;
using GARDEZO.Communication.FC.Model;
using System.Collections.Generic;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.Communication.FC.Parameter
{
    public class FcDataModelService : IFCDataModelService
    {
        private readonly IFcProtocol _protocol;
        private readonly ILogger _logger;

        public FcDataModelService(IFcProtocol fcProtocol, ILogger logger)
        {
            _protocol = fcProtocol;
            _logger = logger;
        }

        /// <summary>
        /// Returns null when the parameter reports an error or is filtered out by its
        /// additional-characteristics flags; only this first reply is checked for an error
        /// response.
        /// </summary>
        public IFCMenuItem GetMenuChildren(ushort id)
        {
            // determine data type
            IParameterResponseBlock response = ReadAttribute(ParameterAttribute.BasicCharacteristics, id);

            if (response.Response != ParameterResponse.Error)
            {
                // Bits 8 to 15 of Value are the flags and bits 0 to 7 the data type, so Value
                // 0x0A05 gives flags 0x0A and data type 5.
                BasicCharacteristicsFlags flags = (BasicCharacteristicsFlags)((ushort)response.Value >> 8);

                MenuItem menuItem = new MenuItem {MenuIndex = id.ToString(), DataType = (Core.Variable.FcDataType)(response.Value & 0xFF)};

                response = ReadAttribute(ParameterAttribute.AdditionalCharacteristics, id);
                AdditionalCharacteristicsFlags additionalFlags = (AdditionalCharacteristicsFlags)(short)response.Value;
                // Parameters without ShowInPcList are skipped, as are those with neither LCP
                // access bit set.
                if ((additionalFlags & AdditionalCharacteristicsFlags.ShowInPcList) != AdditionalCharacteristicsFlags.ShowInPcList)
                {
                    return null;
                }

                if ((additionalFlags & AdditionalCharacteristicsFlags.LcpAccessMsb) != AdditionalCharacteristicsFlags.LcpAccessMsb &&
                    (additionalFlags & AdditionalCharacteristicsFlags.LcpAccessLsb) != AdditionalCharacteristicsFlags.LcpAccessLsb)
                {
                    return null;
                }

                menuItem.IsReadOnly = (flags & BasicCharacteristicsFlags.ReadOnly) == BasicCharacteristicsFlags.ReadOnly;
                menuItem.TextAvailable = (flags & BasicCharacteristicsFlags.AdditionalTextAvailable) == BasicCharacteristicsFlags.AdditionalTextAvailable;

                if (menuItem.DataType != Core.Variable.FcDataType.Text &&
                    menuItem.DataType != Core.Variable.FcDataType.ByteString)
                {
                    response = ReadAttribute(ParameterAttribute.NoOfElements, id);
                    menuItem.NumberOfElements = response.Value;
                }

                response = ReadAttribute(ParameterAttribute.HelpText, id);
                menuItem.HelpText = response.StringValue;

                response = ReadAttribute(ParameterAttribute.LowerLimit, id);
                // Limits and default are reinterpreted by data type, so signed types print
                // negative values.
                menuItem.LowerLimit = CastValue(menuItem.DataType, response);

                response = ReadAttribute(ParameterAttribute.UpperLimit, id);
                menuItem.UpperLimit = CastValue(menuItem.DataType, response);

                response = ReadAttribute(ParameterAttribute.DefaultValue, id);
                menuItem.Default = CastValue(menuItem.DataType, response);

                response = ReadAttribute(ParameterAttribute.Name, id);
                menuItem.Text = response.StringValue;

                response = ReadAttribute(ParameterAttribute.SizeUnit, id);
                // The low byte is a key into Units and byte 1 a signed conversion index. Value
                // 0xFD1C gives unit 28, shown as "Hz", and ConversionIndex "-3"; unit keys not in
                // the table leave Unit unset.
                uint unit = response.Value & 0xFF;
                menuItem.ConversionIndex = ((sbyte)(response.Value >> 8)).ToString();
                // convert unit
                if (Units.ContainsKey(unit))
                {
                    menuItem.Unit = Units[unit];
                }

                return menuItem;
            }
            else
            {
                // An error reply whose FaultReport is NoError is not logged; both cases return
                // null.
                if (response.FaultReport != ErrorCode.NoError)
                {
                    _logger.Error($"Error reading parameter {id}.");
                }
            }

            return null;
        }

        private IParameterResponseBlock ReadAttribute(ParameterAttribute attribute, ushort parameterNumber)
        {
            // The checksum must be computed before sending; a timeout of 0 selects the protocol's
            // default.
            AttributeCommandBlock request = new AttributeCommandBlock(parameterNumber, attribute, 12);
            request.CalculateChecksum();

            return _protocol.ExecuteParameterCommand(request, 0);
        }

        /// <summary>
        /// Each case keeps the low 8, 16 or 32 bits of Value and prints them signed or unsigned.
        /// Low bits 0xFFFF print "-1" as Int16 and "65535" as UInt16, while UInt32 and unlisted
        /// types print Value unchanged.
        /// </summary>
        private string CastValue(Core.Variable.FcDataType dataType, IParameterResponseBlock response)
        {
            switch (dataType)
            {
                case Core.Variable.FcDataType.Int8:
                    return ((sbyte)response.Value).ToString();
                case Core.Variable.FcDataType.UInt8:
                    return ((byte)(sbyte)response.Value).ToString();
                case Core.Variable.FcDataType.Int16:
                case Core.Variable.FcDataType.NormValueN2:
                    return ((short)response.Value).ToString();
                case Core.Variable.FcDataType.UInt16:
                    return ((ushort)(short)response.Value).ToString();
                case Core.Variable.FcDataType.Int32:
                case Core.Variable.FcDataType.NormValueN4:
                    return ((int)response.Value).ToString();
                case Core.Variable.FcDataType.UInt32:
                    return response.Value.ToString();
                default:
                    return response.Value.ToString();
            }
        }

        // Text ID
        static readonly Dictionary<uint, string> Units = new Dictionary<uint, string>
        {
            { 4,  "s" },
            { 9,  "kW" },
            { 11, "RPM" },
            { 16, "Nm" },
            { 21, "V" },
            { 22, "A" },
            { 23, "Ohm" },
            { 24, "%" },
            { 28, "Hz" },
            { 30, "hp" },
            { 38, "mH" }
        };
    }
}
