/*
 * FC menu query that returns a single menu item for an id.
 */
namespace GARDEZO.Core.Transport.FC.DataModel;

public interface IFCDataModelService
{
    IFCMenuItem GetMenuChildren(ushort id);
}
