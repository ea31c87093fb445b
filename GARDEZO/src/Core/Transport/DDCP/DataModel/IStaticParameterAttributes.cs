/*
 * Fixed description of a parameter: data type, display format, LCP access, setup type, scale,
 * array length and flag bits. OctetSeparator, MinTextId and MaxTextId pair with the
 * HasOctetSeparator, HasTextAtMin and HasTextAtMax flags, and ChoiceList holds the entries of an
 * enumerated parameter.
 */
using System.Collections.Generic;

namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface IStaticParameterAttributes
{
    ParameterError Error { get; }
    DataType DataType { get; }
    DisplayFormat DisplayFormat { get; }
    LcpAccess LcpAccess { get; }
    SetupType NumberOfSetups { get; }
    byte Scale { get; }
    byte ArrayLength { get; }
    ParameterFlags Flags { get; }

    string OctetSeparator { get; }

    ushort MinTextId { get; }
    ushort MaxTextId { get; }

    IList<IChoice> ChoiceList { get; }
}
