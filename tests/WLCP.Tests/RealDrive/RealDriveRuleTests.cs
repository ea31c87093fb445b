using System.Linq;
using System.Threading.Tasks;
using WLCP.Common.Resources;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Device;
using Xunit;

namespace WLCP.Tests.RealDrive
{
    /// <summary>
    /// The rules and error paths the real-drive jobs rest on.
    /// </summary>
    [Collection(RealDriveCollection.Name)]
    public class RealDriveRuleTests : RealDriveStandIn
    {
        private const string ForeignBackup =
            "{\"Setups\":[{\"Number\":0,\"Active\":true,\"Parameters\":[{\"Id\":\"13\",\"DataType\":6,\"Cells\":[]}," +
            "{\"Id\":\"122\",\"DataType\":6,\"Cells\":[{\"Number\":0,\"Value\":\"5gA=\",\"FormattedValue\":\"230\"}]}]}]," +
            "\"Metadata\":[{\"Type\":0,\"Value\":\"Fan B\"},{\"Type\":1,\"Value\":\"NXP\"}]}";

        [Fact]
        public async Task WithoutADriveAtTheAddressConnectFailsAndTellsTheUser()
        {
            Ddcp.Dispose();

            App.Get<DeviceConnectionViewModel>().ConnectCommand.Execute(null);
            await Eventually(() => App.Dialogs.Shown.Count == 1);

            Assert.Equal(("Error", AppResources.DeviceConnection_ErrorMessage), (App.Dialogs.Shown[0].Kind, App.Dialogs.Shown[0].Message));
            Assert.Null(App.Connector.ConnectedDevice);
            Assert.NotEqual("Status", App.Navigation.CurrentPageKey);
        }

        [Fact]
        public async Task ABackupOfAnotherDriveTypeIsNotRestored()
        {
            await ConnectAsync();
            App.PlatformFeatures.ImportAnswer = ForeignBackup;
            await App.Get<LCPBackupViewModel>().ConfirmImportAsync(true, true);
            var restore = App.Get<LCPRestoreViewModel>();
            await restore.MakePhoneFileItemsAsync();
            restore.ItemSelectedChanged(0, true, false);

            await restore.ConfirmAsync();

            var error = App.Dialogs.Shown.Last();
            Assert.Equal("Error", error.Kind);
            Assert.Contains("NXP", error.Message);
            Assert.Equal(400, Drive.Parameters[122].Values[0]);
            Assert.False(Drive.LcpCopyRunning);
        }

        [Fact]
        public async Task AWizardValueOutsideItsRangeIsRefusedAndThePageStays()
        {
            await ConnectAsync();
            var wizard = App.Get<WizardViewModel>();
            await wizard.StartWizardAsync();
            await wizard.GetWizardPageDescriptionAsync();
            for (var next = 0; next < 3; next++)
            {
                await NextWizardPageAsync(wizard);
            }

            Assert.Equal("Ramp time", wizard.ParameterTextFirst);
            wizard.CurrentValueFirst = "5000";
            await NextWizardPageAsync(wizard);

            Assert.Equal(AppResources.Wizard_ValueRejectedMessage, App.Dialogs.Shown[0].Message);
            Assert.Equal(3, Drive.WizardPage);
            Assert.Equal(1000, Drive.WizardPages[3].Elements[0].Value);
            await wizard.StopWizardAsync();
            Assert.False(Drive.WizardRunning);
        }
    }
}
