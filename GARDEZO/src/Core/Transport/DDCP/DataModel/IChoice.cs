/*
 * One entry of a parameter's choice list: the choice number and its text id.
 */
namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface IChoice
{
    ushort Number { get; }
    ushort TextId { get; }
}
