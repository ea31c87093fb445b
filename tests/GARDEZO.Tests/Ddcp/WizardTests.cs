/*
 * Drives the wizard service of a DDCP-connected VltDrive through its pages. StartWizard begins the
 * wizard and DescribeWizardPage returns the current page. ChangeWizardScreen and NextWizardScreen
 * move on, ChangeWizardParameterValue and ReadWizardParameterValue reach a page parameter by
 * index, and StopWizard ends it. Each test starts from the first page, and the describe calls sit
 * between moves because each describes only the page the wizard is on.
 */
using System.Linq;
using GARDEZO.Core.Drive.Wizard;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.Control;
using GARDEZO.Core.Transport.DDCP.Wizard;
using Xunit;

namespace GARDEZO.Tests.Ddcp
{
    /// <summary>
    /// The drive's wizard: start (with the transfer of its wizard file), describe, next, change, stop.
    /// </summary>
    [Collection(DdcpStandIn.Collection)]
    public class WizardTests
    {
        [Fact]
        public void StartLoadsTheWizardAndDescribesItsFirstPage()
        {
            using var standIn = new DdcpStandIn();
            var wizard = standIn.Device.WizardService;

            // Start returns the wizard's title; the first page is an overlay with its own text and
            // help line.
            var start = wizard.StartWizard();
            var page = wizard.DescribeWizardPage();

            Assert.True(start.Ok);
            Assert.Equal("Motor Setup", start.Text);
            Assert.True(page.IsRunning);
            Assert.Equal(ScreenType.Overlay, page.ScreenType);
            Assert.Equal("Welcome to the motor setup", page.Text);
            Assert.Equal("Press OK to start", page.Help);
        }

        [Fact]
        public void NextPagesShowDriveAndWizardParameters()
        {
            using var standIn = new DdcpStandIn();
            var wizard = standIn.Device.WizardService;
            wizard.StartWizard();
            wizard.DescribeWizardPage();

            // On the overlay, ChangeWizardScreen is what moves on: it reports KeyPressHandled and
            // leads to the nameplate page, while later pages advance with NextWizardScreen.
            Assert.Equal(KeyPressStatus.KeyPressHandled, wizard.ChangeWizardScreen());
            var nameplate = wizard.DescribeWizardPage();
            wizard.NextWizardScreen();
            var application = wizard.DescribeWizardPage();
            wizard.NextWizardScreen();
            var ramp = wizard.DescribeWizardPage();

            Assert.Equal(ScreenType.TwoElementScreen, nameplate.ScreenType);
            // Both elements of the nameplate page carry the same text, and Parameters[0] shows the
            // 400 V of drive parameter 122.
            Assert.Equal(new[] { "Motor nameplate", "Motor nameplate" }, nameplate.Parameters.Select(p => p.Text));
            Assert.Equal(400, nameplate.Parameters[0].Value.ValueAsDouble);
            Assert.Equal("V", nameplate.Parameters[0].Unit);
            Assert.Equal("Application", application.Parameters[0].Text);
            // The application page offers a choice list of its own, while the ramp page after it
            // has a time in seconds.
            Assert.Equal(new[] { "Pump", "Fan", "Conveyor" }, application.Parameters[0].GetChoiceList().Select(c => c.Name));
            Assert.Equal("Ramp time", ramp.Parameters[0].Text);
            Assert.Equal("s", ramp.Parameters[0].Unit);
        }

        [Fact]
        public void ChangeWritesTheDriveParameterOfThePage()
        {
            using var standIn = new DdcpStandIn();
            var wizard = standIn.Device.WizardService;
            wizard.StartWizard();
            wizard.ChangeWizardScreen();
            wizard.DescribeWizardPage();

            // Index 1 on the nameplate page reaches drive parameter 122: 230 is accepted and 5
            // refused as in VariableTests, and both the wizard read and a plain VariableService
            // read then give 230.
            var changed = wizard.ChangeWizardParameterValue(230, 1);
            var refused = wizard.ChangeWizardParameterValue(5, 1);

            Assert.True(changed.Ok);
            Assert.False(refused.Ok);
            Assert.Equal(230, wizard.ReadWizardParameterValue(1).Value);
            Assert.Equal(230, standIn.Device.VariableService.GetVariableValue(standIn.Device.ReferenceFactory.CreateDdcpReference(122)).Value.ValueAsDouble);
        }

        [Fact]
        public void StopEndsTheWizard()
        {
            using var standIn = new DdcpStandIn();
            var wizard = standIn.Device.WizardService;
            wizard.StartWizard();

            // Stopping clears the drive's WizardRunning, and a page described afterwards reports
            // the wizard as not running.
            var stop = wizard.StopWizard();

            Assert.True(stop.Ok);
            Assert.False(standIn.Drive.WizardRunning);
            Assert.False(wizard.DescribeWizardPage().IsRunning);
        }

        [Fact]
        public void StartWhileRunningIsRefused()
        {
            using var standIn = new DdcpStandIn();
            var wizard = standIn.Device.WizardService;
            wizard.StartWizard();

            // A second start while the first is running fails with WizardErrorRunning instead of
            // restarting.
            var again = wizard.StartWizard();

            Assert.False(again.Ok);
            Assert.Equal(WizardStatus.WizardErrorRunning, again.ErrorCode);
        }

        [Fact]
        public void ParameterBeyondThePageFailsWithoutAsking()
        {
            using var standIn = new DdcpStandIn();
            var wizard = standIn.Device.WizardService;
            wizard.StartWizard();
            wizard.ChangeWizardScreen();
            wizard.DescribeWizardPage();

            // The nameplate page holds two parameters, so index 3 lies beyond it and the change
            // fails.
            Assert.False(wizard.ChangeWizardParameterValue(1, 3).Ok);
        }
    }
}
