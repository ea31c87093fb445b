namespace WLCP.Core.XmlParser
{
    /// <summary>
    /// Text lookup of the app: resolves text ids to display text.
    /// </summary>
    public interface IXmlParser
    {
        /// <summary>
        /// Returns the text of the id; an unknown id comes back as the id itself.
        /// </summary>
        string GetValueById(string id);

        /// <summary>
        /// Returns the group identifier of a menu index; an unknown index comes back as it is.
        /// </summary>
        string GetIdentifierById(string id);
    }
}
