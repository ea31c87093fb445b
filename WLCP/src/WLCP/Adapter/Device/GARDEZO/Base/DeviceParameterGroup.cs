/*
 * Presents a device menu element as a parameter group, resolving its identifier and display name
 * through the XML parser from the element's menu index and text ids. An element with no menu index
 * or no text is shown as a fixed fictive application-parameters group instead of being looked up.
 * The parent is optional and stays null for a top-level group.
 */
#region

using GARDEZO.Core.Drive.Data;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

#endregion

namespace WLCP.Adapter.Device.GARDEZO.Base
{
    public class DeviceParameterGroup : IDeviceParameterGroup
    {
        #region Public constructor

        public DeviceParameterGroup(IMenuElement element, IXmlParser xmlParser,
            IDeviceParameterGroup parent = null)
        {
            _xmlParser = xmlParser;
            Element = element;
            Parent = parent;
        }

        #endregion Public constructor

        #region Internal fields

        internal readonly IMenuElement Element;

        #endregion Internal fields

        #region Private const fields 

        private readonly IXmlParser _xmlParser;
        /// <summary>
        /// Text id that marks the loggings menu; it is compared directly against Element.Text, not
        /// against the resolved name.
        /// </summary>
        private const string LoggingsMenuText = "2467";

        #endregion Private const fields 

        #region Public properties

        public string Identifier
        {
            get
            {
                // Display logical menu as 'fictive' group
                if (Element.MenuIndex == null)
                {
                    return "19-**";
                }

                // Looks up the displayed identifier by the element's menu index.
                return _xmlParser.GetIdentifierById(Element.MenuIndex);
            }
        }

        public IDeviceParameterGroup Parent { get; }

        public string Name
        {
            get
            {
                // Display logical menu as 'fictive' group
                if (Element.Text == null)
                {
                    return "Application Parameters";
                }

                return _xmlParser.GetValueById(Element.Text);
            }
        }

        /// <summary>
        /// False whenever the element has no text, so the fictive group is never treated as a
        /// loggings item.
        /// </summary>
        public bool IsLoggingsItem => Element.Text != null &&
                                      Element.Text.Equals(LoggingsMenuText);

        #endregion Public properties
    }
}
