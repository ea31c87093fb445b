/*
 * Flag that marks a message channel as reserved.
 */
namespace GARDEZO.Core.Communication.Media
{
    public interface IMessageChannelReserver
    {
      bool Reserved { get; set; }
    }
}
