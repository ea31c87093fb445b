/*
 * One node of the drive's menu tree, with its type, text ids and id.
 */
namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface IMenuElement
{
    EntryType Type { get; }
    ushort TextId { get; }
    ushort HelpTextId { get; }
    ushort MenuTextId { get; }
    ushort Id { get; }
    bool IsMenuType { get; }
}
