/*
 * Checks, over TCP against the FC drive of the shared fixture, that the data model has a single
 * root menu. Its items are the drive's parameters, listed in ascending number order, each with the
 * texts, limits, type and formatted value the drive describes. The test connects, asserts and then
 * disposes the connection in a finally block, so a failed assertion still frees the link for the
 * next test in the collection.
 */
using System.Linq;
using GARDEZO.Core.Drive.Data;
using Xunit;

namespace GARDEZO.Tests.Fc
{
    /// <summary>
    /// The data model: one "All Parameters" menu, built by scanning every parameter number for its
    /// description elements; parameters hidden from the PC list are left out.
    /// </summary>
    [Collection(FcCollection.Name)]
    public class FcDataModelTests
    {
        [Fact]
        public void ScansTheParameterTable()
        {
            var drive = Connect.OverTcp();
            try
            {
                var root = drive.DataModel.GetRootMenu();
                Assert.Equal("All Parameters", Assert.Single(root).Text);

                // GetMenu returns the contents of the one root menu. The cast to IMenuItem gives
                // access to MenuIndex, Type and the value properties compared below.
                var items = drive.DataModel.GetMenu(root[0]).Cast<IMenuItem>().ToList();
                Assert.Equal(new[] { "2", "302", "303", "412", "1502", "1530", "1531", "1532", "1551", "1563", "1603", "1617" },
                    items.Select(i => i.MenuIndex));

                var highLimit = items.Single(i => i.MenuIndex == "412");
                Assert.Equal("Motor Speed High Limit [Hz]", highLimit.Text);
                Assert.Equal("Highest output frequency", highLimit.HelpText);
                Assert.Equal("Hz", highLimit.Unit);
                Assert.Equal(MenuItemType.Parameter, highLimit.Type);
                Assert.Equal("5000", highLimit.Max.ValueAsString);
                Assert.Equal("650", highLimit.Default.ValueAsString);
                Assert.Equal("65", highLimit.GetFormattedValue(MenuItemProperty.Value));

                var alarmCodes = items.Single(i => i.MenuIndex == "1530");
                Assert.Equal(MenuItemType.ReadOnlyParameter, alarmCodes.Type);
                // The alarm-code parameter's value holds 10 elements, so an array parameter comes
                // back whole and not as a single element.
                Assert.Equal(10, alarmCodes.Value.Count);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
