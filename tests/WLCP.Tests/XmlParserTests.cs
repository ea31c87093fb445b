using WLCP.Common.Source.Helpers.Utility.XML;
using Xunit;

namespace WLCP.Tests
{
    /// <summary>
    /// The lookup rules the devices rest on: known ids give their text or group identifier, unknown
    /// ids come back unchanged.
    /// </summary>
    public class XmlParserTests
    {
        private readonly XmlParser _parser = new XmlParser();

        [Fact]
        public void KnownIdGivesItsText()
        {
            Assert.Equal("Loggings", _parser.GetValueById("2467"));
        }

        [Fact]
        public void UnknownIdComesBackAsTheId()
        {
            Assert.Equal("7782", _parser.GetValueById("7782"));
            Assert.Null(_parser.GetValueById(null));
        }

        [Fact]
        public void MenuTextIdGivesItsGroupIdentifier()
        {
            Assert.Equal("1-**", _parser.GetIdentifierById("2253"));
            Assert.Equal("1-2*", _parser.GetIdentifierById("2257"));
            Assert.Equal("1-", _parser.GetIdentifierById("1-"));
        }
    }
}
