/*
 * Picks an editor by the parameter's type. ByteString parameters go to the byte-string factory and
 * every other type goes to the text factory; both get the same parameter and element index.
 */
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// Byte-string parameters get the byte-string factory's value, all others the text one.
    /// </summary>
    public class ChooserStringParameterFactory : IStringParameterFactory
    {
        private readonly StringParameterFactory _stringFactory;
        private readonly ByteStringParameterFactory _byteStringFactory;

        public ChooserStringParameterFactory(StringParameterFactory stringFactory, ByteStringParameterFactory byteStringFactory)
        {
            _stringFactory = stringFactory;
            _byteStringFactory = byteStringFactory;
        }

        public EditableParameter<string> Create(IDeviceParameter parameter, byte? index)
        {
            return parameter.Type == ParameterType.ByteString
                ? _byteStringFactory.Create(parameter, index)
                : _stringFactory.Create(parameter, index);
        }
    }
}
