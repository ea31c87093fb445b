/*
 * Browses the data model of a DDCP-connected VltDrive. This covers the main and quick menus,
 * parameter attributes and formatted values, choice lists, the LCP parameter restore list, and the
 * password that unlocks protected parameters. Menus are walked by handing entries back to GetMenu,
 * and parameter references go to GetMenuItems, which returns one item per reference. Some tests
 * first write values through VariableService and then look for the effect in the model or in the
 * VltDrive's fields.
 */
using System.Linq;
using GARDEZO.Core.Drive.Data;
using Xunit;

namespace GARDEZO.Tests.Ddcp
{
    /// <summary>
    /// Browsing the drive's menus, parameter attributes and texts, the LCP restore list and the password.
    /// </summary>
    [Collection(DdcpStandIn.Collection)]
    public class DataModelTests
    {
        [Fact]
        public void MainMenuListsSubMenusAndTheirParametersWithTexts()
        {
            using var standIn = new DdcpStandIn();
            var model = standIn.Device.DataModel;

            var root = model.GetRootMenu(MenuType.Main);
            // GetMenu(root[0]) gives the submenus of "Load and Motor"; passing its first entry to
            // GetMenu again yields the parameter references that GetMenuItems turns into items.
            var items = model.GetMenuItems(model.GetMenu(model.GetMenu(root[0])[0]));

            Assert.Equal(new[] { "Load and Motor", "Reference / Ramps", "Drive Information", "Data Readouts" }, root.Select(e => e.Text));
            Assert.True(root.All(e => e.IsMenu));
            Assert.Equal("1-**", root[0].MenuIndex);
            // Items keep menu order, so items[0] is parameter 120 and items[1] is 122.
            Assert.Equal(new[] { "120", "122", "123" }, items.Select(i => i.MenuIndex));
            Assert.Equal("Motor Voltage", items[1].Text);
            Assert.Equal("Rated motor voltage from the nameplate", items[1].HelpText);
            // GetFormattedValue returns text for the chosen property, here the value and the
            // maximum.
            Assert.Equal("400", items[1].GetFormattedValue(MenuItemProperty.Value));
            Assert.Equal("V", items[1].Unit);
            Assert.Equal("1000", items[1].GetFormattedValue(MenuItemProperty.Max));
            Assert.Equal(MenuItemType.Parameter, items[1].Type);
            Assert.Equal(2, items[0].NumberOfDecimals);
        }

        [Fact]
        public void ChoiceParameterNamesItsChoicesAndValue()
        {
            using var standIn = new DdcpStandIn();
            // A single reference in gives a single item out, at index 0.
            var item = standIn.Device.DataModel.GetMenuItems(new[] { standIn.Device.ReferenceFactory.CreateDdcpReference(301) })[0];

            Assert.Equal(MenuItemValueType.ChoiceList, item.ValueType);
            // The value of parameter 301 formats as the name of its current choice, the last of
            // the four.
            Assert.Equal(new[] { "None", "%", "RPM", "Hz" }, item.GetChoiceList().Select(c => c.Name));
            Assert.Equal("Hz", item.GetFormattedValue(MenuItemProperty.Value));
        }

        [Fact]
        public void QuickMenuShowsTheLastChanges()
        {
            using var standIn = new DdcpStandIn();
            var reference = standIn.Device.ReferenceFactory.CreateDdcpReference(123);
            var value = standIn.Device.VariableService.GetVariableValue(reference).Value;
            // Writing 60 to parameter 123 is the only change made in this test, so "Last 10
            // Changes" holds exactly that one entry.
            value.ValueAsDouble = 60;
            standIn.Device.VariableService.SetVariableValue(reference, value);

            var quick = standIn.Device.DataModel.GetRootMenu(MenuType.Quick);
            var changes = standIn.Device.DataModel.GetMenu(quick.Single(e => e.Text == "Last 10 Changes"));

            Assert.Equal("Quick Setup", quick[0].Text);
            Assert.Equal("Motor Frequency", Assert.Single(changes).Text);
        }

        [Fact]
        public void UnknownParameterGivesNoMenuItem()
        {
            using var standIn = new DdcpStandIn();

            var items = standIn.Device.DataModel.GetMenuItems(new[] { standIn.Device.ReferenceFactory.CreateDdcpReference(4711) });

            // An unknown parameter gives a null entry rather than an exception, keeping one entry
            // per reference.
            Assert.Null(Assert.Single(items));
        }

        [Fact]
        public void RestoreListFlagsEachParameterAndLcpCopyStartsAndStops()
        {
            using var standIn = new DdcpStandIn();
            var model = standIn.Device.DataModel;

            // The list is keyed by parameter number for lookup; its order is not relied on and the
            // keys are sorted before comparing.
            var list = model.GetParameterRestoreList().ToDictionary(r => r.ParameterOrMenuNumber, r => r.Options);
            // LcpCopyRunning is read between the start and stop calls to see both transitions.
            model.StartStopParameterRestore(true);
            var running = standIn.Drive.LcpCopyRunning;
            model.StartStopParameterRestore(false);

            Assert.Equal(new ushort[] { 120, 122, 123, 300, 301, 302, 303 }, list.Keys.OrderBy(n => n));
            Assert.Equal(RestoreParameterFlag.None, list[122]);
            // Parameters 300 and 301 differ only in the except-factory flag, while 122 carries no
            // flag at all.
            Assert.Equal(RestoreParameterFlag.PowerSizeIndependent | RestoreParameterFlag.CommonToAllSetupsExceptFactory, list[300]);
            Assert.Equal(RestoreParameterFlag.PowerSizeIndependent | RestoreParameterFlag.CommonToAllSetups, list[301]);
            Assert.True(running);
            Assert.False(standIn.Drive.LcpCopyRunning);
        }

        [Fact]
        public void PasswordUnlocksAProtectedParameter()
        {
            using var standIn = new DdcpStandIn();
            var model = standIn.Device.DataModel;
            var reference = standIn.Device.ReferenceFactory.CreateDdcpReference(120);
            var value = standIn.Device.VariableService.GetVariableValue(reference).Value;
            value.ValueAsDouble = 1100;

            // Parameter 120 is protected, so the write of 1100 is refused before any password is
            // given.
            Assert.True(model.GetMenuItems(new[] { reference })[0].Attributes.HasFlag(Attributes.PasswordProtected));
            Assert.False(standIn.Device.VariableService.SetVariableValue(reference, value).Ok);
            // "7" is refused and "100" accepted; the items fetched again afterwards show the
            // protection flag cleared, and the same write then succeeds.
            Assert.False(model.SetPassword("7"));
            Assert.True(model.SetPassword("100"));
            Assert.False(model.GetMenuItems(new[] { reference })[0].Attributes.HasFlag(Attributes.PasswordProtected));
            Assert.True(standIn.Device.VariableService.SetVariableValue(reference, value).Ok);
        }

        [Fact]
        public void PasswordThatIsNoNumberIsRefusedWithoutAsking()
        {
            using var standIn = new DdcpStandIn();
            // SetPassword("abc") returns false while the drive's PasswordEntered stays false, so
            // the non-numeric text never reaches the drive.
            standIn.Drive.Password = 0;

            Assert.False(standIn.Device.DataModel.SetPassword("abc"));
            Assert.False(standIn.Drive.PasswordEntered);
        }
    }
}
