/*
 * Adds reading the device language and a Refresh call to GetSystemLanguage.
 */
namespace GARDEZO.Core.Common.Info
{
  public interface IDeviceLanguageNumberProvider : ILanguageNumberProvider
  {
    short GetDeviceLanguage();
    void Refresh();
  }
}
