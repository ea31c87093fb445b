/*
 * Browses the V100 parameter menu that the data model builds from the drive's tables, and lists
 * its variables. The main menu holds one parameter and one submenu. Elements are cast to IMenuItem
 * to read formatted values, unit and identifier, and a submenu element is passed back to GetMenu
 * to open it.
 */
using System.Linq;
using Drive.Stub.Hmi.V100;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Tests.Hmi;
using Xunit;

namespace GARDEZO.Tests.V100
{
    /// <summary>
    /// The V100 parameter menu built from the drive's menu, parameter, value and text tables.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class V100DataModelTests : IClassFixture<V100DriveFixture>
    {
        private readonly V100DriveFixture _drive;

        public V100DataModelTests(V100DriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void BrowsesMainMenuWithParameterAndSubmenu()
        {
            var drive = _drive.Connect();
            try
            {
                var root = drive.DataModel.GetRootMenu(MenuType.Main);
                Assert.Equal(new[] { "Max frequency", "Monitor" }, root.Select(element => element.Text));

                // The root holds menu elements; the cast to IMenuItem gives the value, limits,
                // unit and identifier, all as formatted strings such as "5000" and "32000".
                var parameter = (IMenuItem)root[0];
                Assert.Equal(MenuItemType.Parameter, parameter.Type);
                Assert.Equal(MenuItemValueType.Numeric, parameter.ValueType);
                Assert.Equal("5000", parameter.GetFormattedValue(MenuItemProperty.Value));
                Assert.Equal("32000", parameter.GetFormattedValue(MenuItemProperty.Max));
                Assert.Equal("Hz", parameter.Unit);
                Assert.Equal("102", parameter.Identifier);

                // GetMenu takes the submenu element itself; Single also checks that Monitor holds
                // exactly one item.
                var monitor = drive.DataModel.GetMenu(root[1]);
                var value = (IMenuItem)monitor.Single();
                Assert.Equal("2.1", ((IMenuElement)value).MenuIndex);
                Assert.Equal("Output frequency", value.Text);
                Assert.Equal(MenuItemType.ReadOnlyParameter, value.Type);
                Assert.Equal("2500", value.GetFormattedValue(MenuItemProperty.Value));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ListsApplicationVariablesAndRefusesOthers()
        {
            var drive = _drive.Connect();
            try
            {
                var variables = drive.DataModel.GetVariables(VariableType.Application).ToList();
                Assert.Equal(new[] { "MaxFreq", "FreqOut" }, variables.Select(variable => variable.Name));
                // A menu type the drive lacks yields null instead of an exception, while the
                // restore list throws NotImplementedException.
                Assert.Null(drive.DataModel.GetRootMenu(MenuType.Quick));
                Assert.Throws<System.NotImplementedException>(() => drive.DataModel.GetParameterRestoreList());
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
