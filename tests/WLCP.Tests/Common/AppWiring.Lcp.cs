using System.IO;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Files;
using WLCP.Tests.Common.Fakes;

namespace WLCP.Tests.Common
{
    /// <summary>
    /// Part 4's registrations, as the locator makes them: the phone's file service (faked) and
    /// the LCP copy, wizard and help view models.
    /// </summary>
    public partial class AppWiring
    {
        public FakeFileService Files => (FakeFileService)Get<IFileService>();

        partial void RegisterLcpPart()
        {
            Ioc.Register<IFileService>(() => new FakeFileService(Path.Combine(DataDirectory, "files")));
            Ioc.Register<LCPBackupViewModel>();
            Ioc.Register<WizardViewModel>();
            Ioc.Register<LCPRestoreViewModel>();
            Ioc.Register<HelpViewModel>();
        }
    }
}
