using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OxyPlot.Series;
using WLCP.Common.Resources;
using WLCP.Common.Source.Helpers.Device;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.Editing;
using WLCP.Core.Device;
using Xunit;

namespace WLCP.Tests.Common
{
    /// <summary>
    /// Parameter lists, editing and the graph on the demo drive through the app's wiring.
    /// </summary>
    public class EditingTests
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        private readonly AppWiring _app = new AppWiring();

        private async Task<IDeviceParameter> ConnectAndFindAsync(string identifier)
        {
            await _app.Get<DeviceConnectionViewModel>().ConnectDemoModeAsync();
            return await _app.Connector.ConnectedDevice.FindParameterAsync(identifier, CancellationToken.None);
        }

        private static async Task Until(Func<bool> condition)
        {
            var end = DateTime.UtcNow + Timeout;
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                await Task.Delay(20);
            }
        }

        private async Task WentBackAsync()
        {
            await Until(() => _app.Navigation.BackCount == 1);
        }

        private static ParameterTypeConverter Row(ParameterListViewModel list, string identifier)
        {
            return list.GroupsAndParameters.Cast<ParameterTypeConverter>().Single(row => row.Identifier == identifier);
        }

        [Fact]
        public async Task ParameterListOpensItsSubGroupsAndTheEditPageOfEachParameter()
        {
            await _app.Get<DeviceConnectionViewModel>().ConnectDemoModeAsync();
            var drawer = _app.Get<ParamListViewModel2>();
            await drawer.ResetAndLoadAsync(null);
            drawer.ConverterSelectedCommand.Execute(Row(drawer, "8-"));
            Assert.Equal(("ParameterList", (object)Row(drawer, "8-").Group), _app.Navigation.Pages.Last());

            var list = _app.Get<ParameterListViewModel>();
            await list.ResumeAsync(_app.Navigation.Pages.Last().Parameter);
            Assert.Equal("8-", list.Identifier);
            list.ConverterSelectedCommand.Execute(Row(list, "8-1"));
            await list.ResumeAsync(_app.Navigation.Pages.Last().Parameter);

            Assert.Equal("8-1", list.Identifier);
            Assert.Equal("FC profile", Row(list, "8-10").Value);
            list.ConverterSelectedCommand.Execute(Row(list, "8-10"));
            Assert.Equal(("ParameterEditValueList", (object)Row(list, "8-10").Parameter), _app.Navigation.Pages.Last());
            Assert.Equal(list.GroupsAndParameters.IndexOf(Row(list, "8-10")), list.SelectedItemIndex);
            Assert.Equal(WLCP.Common.Source.Helpers.Views.WlcpNavigationService.PageKeys.ParameterEditValueArray, Row(list, "8-13").EditPage);
            Assert.Equal(WLCP.Common.Source.Helpers.Views.WlcpNavigationService.PageKeys.ParameterEditValueDateTime, Row(list, "8-14").EditPage);

            Assert.True(list.CanGoBack);
            await list.ResumeAsync(null);
            Assert.Equal("8-", list.Identifier);
        }

        [Fact]
        public async Task ValueListWritesTheChosenOptionAndGoesBack()
        {
            var parameter = await ConnectAndFindAsync("8-01");
            var page = _app.Get<ParameterEditValueListViewModel>();
            await page.ResumeAsync(parameter);
            Assert.Equal(new[] { "Digital and ctrl.word", "Digital only", "Controlword only" }, page.ValueItems.Select(item => item.Name));
            Assert.Equal(0, page.SelectedItemIndex);

            page.ValueSelectedCommand.Execute(page.ValueItems[2]);
            await WentBackAsync();

            await page.ResumeAsync(parameter);
            Assert.Equal(2, page.SelectedItemIndex);
        }

        [Fact]
        public async Task StringIsWrittenAndReadBack()
        {
            var parameter = await ConnectAndFindAsync("0-37");
            var page = _app.Get<ParameterEditStringViewModel>();
            await page.ResumeAsync(parameter);
            Assert.False(page.SetSelectedValueCommand.CanExecute(null));

            page.SelectedValue = "Pump 3";
            page.SetSelectedValueCommand.Execute(null);
            await WentBackAsync();

            await page.ResumeAsync(parameter);
            Assert.Equal("Pump 3", page.SelectedValue);
        }

        [Fact]
        public async Task NumberInRangeIsWrittenAndReadBack()
        {
            var parameter = await ConnectAndFindAsync("8-90");
            var page = _app.Get<ParameterEditNumericViewModel>();
            await page.ResumeAsync(parameter);
            Assert.Equal("100", page.CurrentValueShown);
            Assert.Equal(("0", "3600", "RPM"), (page.MinValueShown, page.MaxValueShown, page.Unit));

            page.CurrentValue = 50;
            Assert.Equal("1800", page.CurrentValueShown);
            page.CurrentValueShown = "250";
            Assert.Equal(7, page.CurrentValue);
            page.SelectValueCommand.Execute(null);
            await WentBackAsync();

            await page.ResumeAsync(parameter);
            Assert.Equal("250", page.CurrentValueShown);
        }

        [Fact]
        public async Task NumberOutOfRangeIsRefused()
        {
            var parameter = await ConnectAndFindAsync("8-90");
            var page = _app.Get<ParameterEditNumericViewModel>();
            await page.ResumeAsync(parameter);

            page.CurrentValueShown = "3601";

            Assert.Contains(_app.Dialogs.Shown, shown => shown.Kind == "Toast" && shown.Message == string.Format(AppResources.Editing_OutOfRange, "0", "3600"));
            Assert.False(page.SelectValueCommand.CanExecute(null));
            page.SelectValueCommand.Execute(null);
            await page.ResumeAsync(parameter);
            Assert.Equal("100", page.CurrentValueShown);
            Assert.Equal(0, _app.Navigation.BackCount);
        }

        [Fact]
        public async Task TimeOfDayIsWrittenAndReadBack()
        {
            var parameter = await ConnectAndFindAsync("8-14");
            var page = _app.Get<ParameterEditDateViewModel>();
            await page.ResumeAsync(parameter);
            Assert.True(page.IsTimeOnly);
            Assert.Equal(new DateTime(2017, 10, 11, 10, 0, 0), page.DateTimeValue);

            page.DateTimeValue = new DateTime(2017, 10, 11, 17, 45, 0);
            page.SetParameterValueCommand.Execute(null);
            await WentBackAsync();

            await page.ResumeAsync(parameter);
            Assert.Equal(new DateTime(2017, 10, 11, 17, 45, 0), page.DateTimeValue);
        }

        [Fact]
        public async Task TimeDifferenceIsWrittenAndReadBack()
        {
            var parameter = await ConnectAndFindAsync("0-39");
            var page = _app.Get<ParameterEditDifferenceViewModel>();
            await page.ResumeAsync(parameter);
            Assert.Null(page.Value);

            page.Value = new TimeSpan(0, 1, 30, 15, 250);
            page.SetValueCommand.Execute(null);
            await WentBackAsync();

            await page.ResumeAsync(parameter);
            Assert.Equal(new TimeSpan(0, 1, 30, 15, 250), page.Value);
        }

        [Fact]
        public async Task ArrayElementIsWrittenAndTheOthersStay()
        {
            var parameter = await ConnectAndFindAsync("8-19");
            var page = _app.Get<ParameterEditArrayViewModel>();
            await page.ResumeAsync(parameter);
            Assert.Equal(5, page.Count);
            page.MoveNextCommand.Execute(null);
            page.MoveNextCommand.Execute(null);
            var element = page.CurrentViewModel.StringViewModel;
            await element.LoadCurrentValueAsync();
            Assert.Equal("17.18", element.Value);

            element.Value = "1.2.3";
            element.SetValueCommand.Execute(null);
            await Until(() => !element.SetValueCommand.CanExecute(null) && !element.IsThinking);

            await page.ResumeAsync(parameter);
            await page[2].StringViewModel.LoadCurrentValueAsync();
            await page[3].StringViewModel.LoadCurrentValueAsync();
            Assert.Equal(("1.2.3", "19.20.21.22"), (page[2].StringViewModel.Value, page[3].StringViewModel.Value));
            Assert.Empty(_app.Dialogs.Shown);
        }

        [Fact]
        public async Task GraphReceivesPointsWhileItRunsAndStopsOnPause()
        {
            var parameter = await ConnectAndFindAsync("8-31");
            var graph = _app.Get<ParameterGraphViewModel>();
            await graph.ResumeAsync(parameter);
            var series = (LineSeries)graph.PlotModel.Series[0];
            Assert.Equal(parameter.Name, graph.ParameterName);

            await Until(() => series.Points.Count > 10);
            Assert.True(series.Points.Zip(series.Points.Skip(1), (a, b) => a.X <= b.X).All(ordered => ordered));

            await graph.PauseAsync();
            var count = series.Points.Count;
            await Task.Delay(700);
            Assert.Equal(count, series.Points.Count);
        }

        [Fact]
        public async Task ReadOnlyNumberCannotBeWrittenButOpensItsGraph()
        {
            var parameter = await ConnectAndFindAsync("8-31");
            var page = _app.Get<ParameterEditNumericViewModel>();
            await page.ResumeAsync(parameter);
            Assert.False(page.IsEditable);
            Assert.Equal(AppResources.Editing_ReadOnly, page.InfoSubtitle);

            page.CurrentValueShown = "2";
            Assert.False(page.SelectValueCommand.CanExecute(null));

            page.GoToGraphingCommand.Execute(null);
            Assert.Equal(("ParameterGraph", (object)parameter), _app.Navigation.Pages.Last());
        }

        [Fact]
        public async Task ArrayChoiceElementUsesItsOwnOptionsAndItsNumber()
        {
            var parameter = await ConnectAndFindAsync("8-18");
            var page = _app.Get<ParameterEditArrayViewModel>();
            await page.ResumeAsync(parameter);
            var element = page[2].ChoiceViewModel;
            await element.LoadCurrentValueAsync();

            Assert.Equal(new[] { "Good Name", "Great Name " }, element.ValueItems.Select(item => item.Name));
            Assert.Equal(0, element.SelectedItemIndex);
        }

        [Fact]
        public async Task ByteStringThatIsNotBytesIsRefused()
        {
            var parameter = await ConnectAndFindAsync("8-19");
            var page = _app.Get<ParameterEditArrayViewModel>();
            await page.ResumeAsync(parameter);
            var element = (EditStringViewModel)page[0].StringViewModel;
            await element.LoadCurrentValueAsync();

            element.Value = "10.300";

            Assert.False(element.IsValueValid);
            Assert.False(element.SetValueCommand.CanExecute(null));
        }

        [Fact]
        public async Task WriteThatFailsShowsTheErrorAndStaysOnThePage()
        {
            var parameter = await ConnectAndFindAsync("0-37");
            var page = _app.Get<ParameterEditStringViewModel>();
            await page.ResumeAsync(parameter);
            page.SelectedValue = "Pump 4";
            await _app.Connector.DisconnectAsync();

            var nextError = _app.Dialogs.NextError;
            page.SetSelectedValueCommand.Execute(null);
            var error = await nextError;

            Assert.Equal((AppResources.Editing_WriteErrorTitle, AppResources.Editing_WriteErrorMessage), error);
            Assert.Equal(0, _app.Navigation.BackCount);
            Assert.False(page.IsThinking);
        }
    }
}
