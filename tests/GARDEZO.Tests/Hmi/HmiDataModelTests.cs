/*
 * Checks the NXP drive's data model over TCP and CAN. This covers the four root menus and their
 * indexes, monitor and parameter items with their type, unit and formatted values, the expander
 * board branch, the system menu, the application and firmware variable lists, and refusal of the
 * quick menu. The first test writes the output frequency and max frequency variables on the drive
 * before connecting, so the formatted values it expects follow from those writes.
 */
using System;
using System.Linq;
using Drive.Stub.Hmi;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Variable;
using Xunit;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// The NXP drive's data model: the menu tree built from the drive's menu and definition objects
    /// and the embedded system and option board tables, and the variable lists.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class HmiDataModelTests
    {
        private readonly NxpDriveFixture _drive;

        public HmiDataModelTests(NxpDriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void BuildsTheMenuTreeOverTcp()
        {
            // The raw values 5000 and 6000 are shown below as 50.00 and 60.00, with two decimals
            // implied.
            _drive.Profile.Variables.ByIndex(NxpProfile.OutputFrequencyIndex).Value = 5000;
            _drive.Profile.Variables.ByIndex(NxpProfile.MaxFrequencyIndex).Value = 6000;
            var drive = Connect.OverTcp();
            try
            {
                var dataModel = drive.DataModel;
                var root = dataModel.GetRootMenu();
                Assert.Equal(new[] { "Monitor", "Parameters", "Expander boards", "System menu" }, root.Select(menu => menu.Text));
                Assert.Equal(new[] { "1", "2", "3", "4" }, root.Select(menu => menu.MenuIndex));

                // Submenus are walked with GetMenu alone; a leaf menu's contents are passed to
                // GetMenuItems to get value items.
                var values = dataModel.GetMenuItems(dataModel.GetMenu(root[0]));
                Assert.Equal(new[] { "Output frequency", "Motor current" }, values.Select(item => item.Text));
                Assert.Equal(MenuItemType.ReadOnlyParameter, values[0].Type);
                // An item index extends its menu's index with a dot, so item 1 of menu 1 is 1.1.
                Assert.Equal("1.1", values[0].MenuIndex);
                Assert.Equal("50.00", values[0].GetFormattedValue(MenuItemProperty.Value));
                Assert.Equal("Hz", values[0].Unit);
                Assert.Equal("A", values[1].Unit);

                var maxFrequency = Assert.Single(dataModel.GetMenuItems(dataModel.GetMenu(root[1])));
                Assert.Equal("Max frequency", maxFrequency.Text);
                Assert.Equal(MenuItemType.Parameter, maxFrequency.Type);
                Assert.Equal(MenuItemValueType.Numeric, maxFrequency.ValueType);
                Assert.Equal("60.00", maxFrequency.GetFormattedValue(MenuItemProperty.Value));
                Assert.Equal("0.00", maxFrequency.GetFormattedValue(MenuItemProperty.Min));
                // Min and max are formatted with the same two decimals as the value.
                Assert.Equal("320.00", maxFrequency.GetFormattedValue(MenuItemProperty.Max));

                // Option board parameters sit two levels down, under the board in slot A and then
                // a group, and carry their own item type.
                var slotA = Assert.Single(dataModel.GetMenu(root[2]));
                Assert.Equal("A:OPTA1", slotA.Text);
                var inputs = Assert.Single(dataModel.GetMenu(slotA));
                Assert.Equal("Inputs", inputs.Text);
                var din1 = Assert.Single(dataModel.GetMenuItems(dataModel.GetMenu(inputs)));
                Assert.Equal("DIN1 mode", din1.Text);
                Assert.Equal(MenuItemType.OptionBoardParameter, din1.Type);

                var system = dataModel.GetMenu(root[3]);
                Assert.Equal(new[] { "Language", "Application" }, system.Select(menu => menu.Text));
                var language = Assert.Single(dataModel.GetMenuItems(dataModel.GetMenu(system[0])));
                Assert.Equal("Language selection", language.Text);
                // System menu items carry SystemParameter, a type separate from application
                // parameters.
                Assert.Equal(MenuItemType.SystemParameter, language.Type);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ListsApplicationAndFirmwareVariablesOverCan()
        {
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                var application = drive.DataModel.GetVariables(VariableType.Application).ToList();
                Assert.Equal(3, application.Count);
                // The application list has three variables, at least one of them a four-byte real.
                Assert.Contains(application, variable => variable.DataType == (ushort)IecDataType.Real4);

                var firmware = drive.DataModel.GetVariables(VariableType.Firmware).ToList();
                // The firmware list includes the status word, typed as a 16-bit word.
                Assert.Contains(firmware, variable => variable.Name == "StatusWord" && variable.DataType == (ushort)IecDataType.Word16);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void QuickMenuIsRefused()
        {
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                // Asking this drive for the quick menu throws ArgumentException.
                Assert.Throws<ArgumentException>(() => drive.DataModel.GetRootMenu(MenuType.Quick));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
