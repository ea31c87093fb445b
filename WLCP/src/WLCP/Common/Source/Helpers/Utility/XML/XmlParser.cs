using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WLCP.Core.XmlParser;

namespace WLCP.Common.Source.Helpers.Utility.XML
{
    /// <summary>
    /// Text lookup over the app's text file (Texts.xml, shipped inside this assembly): Text
    /// elements give the display text of a text id, Identifier elements the group identifier of a
    /// menu text id. Ids the file does not hold come back unchanged.
    /// </summary>
    public class XmlParser : IXmlParser
    {
        /// <summary>
        /// Name of the text file in the assembly's resources.
        /// </summary>
        internal const string TextsResourceName = "WLCP.Common.Source.Helpers.Utility.XML.Texts.xml";

        private readonly IDictionary<string, string> _texts;
        private readonly IDictionary<string, string> _identifiers;

        public XmlParser()
        {
            using (Stream stream = typeof(XmlParser).Assembly.GetManifestResourceStream(TextsResourceName))
            {
                XElement root = XDocument.Load(stream).Root;
                _texts = Read(root, "Text");
                _identifiers = Read(root, "Identifier");
            }
        }

        public string GetValueById(string id)
        {
            return Lookup(_texts, id);
        }

        public string GetIdentifierById(string id)
        {
            return Lookup(_identifiers, id);
        }

        private static IDictionary<string, string> Read(XElement root, string elementName)
        {
            return root.Elements(elementName).ToDictionary(element => (string)element.Attribute("Id"), element => element.Value);
        }

        private static string Lookup(IDictionary<string, string> table, string id)
        {
            return id != null && table.TryGetValue(id, out string value) ? value : id;
        }
    }
}
