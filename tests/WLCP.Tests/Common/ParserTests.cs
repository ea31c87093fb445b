/*
 * Checks that Parser.ParseValueAndUnit trims a drive value text, splits value from unit, and
 * returns the unit first.
 */
using WLCP.Common.Source.Helpers.Utility;
using Xunit;

namespace WLCP.Tests.Common
{
    /// <summary>
    /// How drive value texts split into value and unit.
    /// </summary>
    public class ParserTests
    {
        private readonly Parser _parser = new Parser();

        [Fact]
        public void ValueAndUnitSplitAtTheFirstSpace()
        {
            // The tuple is (unit, value): " 50.0 Hz " gives ("Hz", "50.0").
            Assert.Equal(("Hz", "50.0"), _parser.ParseValueAndUnit(" 50.0 Hz "));
        }

        [Fact]
        public void ValueWithoutUnitGivesAnEmptyUnit()
        {
            Assert.Equal((string.Empty, "Running"), _parser.ParseValueAndUnit("Running"));
            // null is taken as empty text and gives two empty strings.
            Assert.Equal((string.Empty, string.Empty), _parser.ParseValueAndUnit(null));
        }
    }
}
