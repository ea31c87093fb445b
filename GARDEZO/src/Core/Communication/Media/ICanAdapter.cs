/*
 * Read-only CAN adapter identity: driver id, handle, board type and name.
 */
namespace GARDEZO.Core.Communication.Media
{
    public interface ICanAdapter
    {
        int DriverId { get; }

        int Handle { get; }

        int BoardType { get; }

        string Name { get; }
    }
}
