using System.Threading.Tasks;
using WLCP.Common.Resources;
using WLCP.Common.Source.ViewModels;
using Xunit;

namespace WLCP.Tests.Common
{
    /// <summary>
    /// The setup wizard through the app's wiring.
    /// </summary>
    public class WizardTests
    {
        private readonly AppWiring _app = new AppWiring();

        [Fact]
        public async Task OnTheDemoDriveTheWizardStartsReachesItsEndAndStops()
        {
            await _app.Get<DeviceConnectionViewModel>().ConnectDemoModeAsync();
            var wizard = _app.Get<WizardViewModel>();

            Assert.True(await wizard.StartWizardAsync());
            await wizard.GetWizardPageDescriptionAsync();

            Assert.Equal(1, _app.Navigation.BackCount);
            Assert.False(wizard.ValueSelectedCommand.CanExecute(null));
            await wizard.StopWizardAsync();
            Assert.False(wizard.IsThinking);
            Assert.DoesNotContain(_app.Dialogs.Shown, d => d.Kind == "Error");
        }

        [Fact]
        public async Task WithoutADriveTheWizardDoesNotStartAndTheScreenCloses()
        {
            var wizard = _app.Get<WizardViewModel>();

            Assert.False(await wizard.StartWizardAsync());

            Assert.Contains(("Error", AppResources.Wizard_ErrorTitle, AppResources.Wizard_StartFailedMessage), _app.Dialogs.Shown);
            Assert.Equal(1, _app.Navigation.BackCount);
        }
    }
}
