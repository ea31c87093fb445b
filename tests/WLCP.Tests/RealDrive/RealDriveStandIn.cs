using System;
using System.Threading.Tasks;
using Drive.Stub.Ddcp;
using Drive.Stub.FileTransfer;
using WLCP.Common.Source.ViewModels;
using WLCP.Tests.Common;
using Xunit;

namespace WLCP.Tests.RealDrive
{
    /// <summary>
    /// The real-drive tests run one after another: the app reaches a drive on the fixed ports
    /// 5001 (DDCP) and 5002 (LCP file transfer).
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class RealDriveCollection
    {
        public const string Name = "Real drive stand-in";
    }

    /// <summary>
    /// A stand-in VLT drive on 127.0.0.1 (DDCP and LCP file transfer, started in-process) and the
    /// app's wiring with its drive address pointed there.
    /// </summary>
    public abstract class RealDriveStandIn : IAsyncLifetime
    {
        public const string Address = "127.0.0.1";
        protected static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        protected readonly VltDrive Drive = new VltDrive();
        protected readonly AppWiring App = new AppWiring();
        protected DdcpServer Ddcp;
        protected FileTransferServer Panel;

        public virtual async Task InitializeAsync()
        {
            Ddcp = new DdcpServer(Drive, Address).Start();
            Panel = new FileTransferServer(Address).Start();
            App.Settings.DriveAddress = Address;
            await Task.CompletedTask;
        }

        public async Task DisposeAsync()
        {
            await App.Connector.DisconnectAsync();
            Ddcp.Dispose();
            Panel.Dispose();
        }

        /// <summary>
        /// Connects as the connection screen does, and waits for the page it opens.
        /// </summary>
        protected async Task ConnectAsync()
        {
            App.Get<DeviceConnectionViewModel>().ConnectCommand.Execute(null);
            await Eventually(() => App.Navigation.CurrentPageKey == "Status");
        }

        /// <summary>
        /// Presses the wizard's Next and waits until the page is shown again (the next one, the
        /// same after a refusal) or the wizard screen closed.
        /// </summary>
        protected async Task NextWizardPageAsync(WizardViewModel wizard)
        {
            var shown = 0;
            void OnChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => shown += e.PropertyName == nameof(WizardViewModel.ScreenType) ? 1 : 0;
            var backs = App.Navigation.BackCount;
            wizard.PropertyChanged += OnChanged;
            try
            {
                wizard.ValueSelectedCommand.Execute(null);
                await Eventually(() => shown > 0 || App.Navigation.BackCount > backs);
                await Eventually(() => !wizard.IsThinking);
            }
            finally
            {
                wizard.PropertyChanged -= OnChanged;
            }
        }

        protected static async Task Eventually(Func<bool> condition)
        {
            var end = DateTime.UtcNow + Timeout;
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "The condition was not met in time.");
                await Task.Delay(50);
            }
        }
    }
}
