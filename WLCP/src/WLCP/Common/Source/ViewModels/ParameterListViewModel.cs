using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Resources;
using WLCP.Common.Source.Helpers.Device;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.ViewModels.interfaces;
using WLCP.Core.Connection;
using WLCP.Core.Device;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// A menu group's sub-groups and parameters with their values. A group opens its own list; a
    /// parameter opens the edit page of its kind.
    /// </summary>
    public class ParameterListViewModel : WlcpViewModelBase
    {
        private readonly IConverterCreator _converterCreator;
        private readonly IWlcpNavigation _navigation;
        private readonly ILogger _logger;
        private readonly Stack<IDeviceParameterGroup> _groups = new Stack<IDeviceParameterGroup>();
        private string _identifier;
        private int _selectedItemIndex = -1;

        public ParameterListViewModel(IDeviceConnection deviceConnection, IConverterCreator converterCreator, IWlcpNavigation navigation, ILogger logger)
            : base(deviceConnection)
        {
            _converterCreator = converterCreator;
            _navigation = navigation;
            _logger = logger;
            ConverterSelectedCommand = new RelayCommand<IParameterTypeConverter>(ConverterSelected);
            BlinkLedsCommand = new RelayCommand(BlinkLeds);
        }

        /// <summary>
        /// The rows of the group shown; one collection, filled again for each load.
        /// </summary>
        public ObservableCollection<IParameterTypeConverter> GroupsAndParameters { get; } = new ObservableCollection<IParameterTypeConverter>();

        /// <summary>
        /// Identifier of the group shown (Title is its name).
        /// </summary>
        public string Identifier
        {
            get => _identifier;
            private set => Set(ref _identifier, value);
        }

        /// <summary>
        /// Row of the last selected entry; -1 for none.
        /// </summary>
        public int SelectedItemIndex
        {
            get => _selectedItemIndex;
            private set => Set(ref _selectedItemIndex, value);
        }

        /// <summary>
        /// True: the screen may close. It is read as the user leaves the group shown, so the list
        /// returns to the parent group, which the previous screen shows again when it resumes.
        /// </summary>
        public bool CanGoBack
        {
            get
            {
                if (_groups.Count > 1)
                {
                    _groups.Pop();
                }

                return true;
            }
        }

        public string WinkButtonText => AppResources.ParameterList_Wink;

        public bool WinkButtonVisibility => Device != null;

        public RelayCommand<IParameterTypeConverter> ConverterSelectedCommand { get; }

        public RelayCommand BlinkLedsCommand { get; }

        /// <summary>
        /// Shows the group given to the screen, or again the group shown (values read anew) when
        /// the screen is returned to.
        /// </summary>
        public async Task ResumeAsync(object navigationParameter)
        {
            var group = navigationParameter as IDeviceParameterGroup ?? (navigationParameter as ParameterTypeConverter)?.Group;
            if (group != null)
            {
                _groups.Push(group);
            }

            if (_groups.Count > 0)
            {
                await LoadAsync(_groups.Peek());
            }
        }

        /// <summary>
        /// Shows the group (null: the top groups of the drive's menu) as the first level.
        /// </summary>
        public async Task ResetAndLoadAsync(IDeviceParameterGroup group)
        {
            _groups.Clear();
            _groups.Push(group);
            await LoadAsync(group);
        }

        public void ClearSelection()
        {
            SelectedItemIndex = -1;
        }

        public override Task PauseAsync()
        {
            CancelPendingWork();
            return Task.CompletedTask;
        }

        private async Task LoadAsync(IDeviceParameterGroup group)
        {
            CancelPendingWork();
            var token = CancellationToken;
            Identifier = group?.Identifier;
            Title = group?.Name;
            try
            {
                await RunThinkingAsync(async () =>
                {
                    var items = await Device.GetMenuContentsAsync(group, token);
                    var parameters = items.Where(item => item.Parameter != null).Select(item => item.Parameter).ToList();
                    var values = parameters.Count > 0 ? await Device.NewGetParameterValuesAsync(parameters, token) : new List<IDeviceParameterValue>();
                    token.ThrowIfCancellationRequested();
                    GroupsAndParameters.Clear();
                    foreach (var item in items)
                    {
                        var index = item.Parameter == null ? -1 : parameters.IndexOf(item.Parameter);
                        GroupsAndParameters.Add(_converterCreator.Create(item, index >= 0 && index < values.Count ? values[index] : item.Parameter?.Value));
                    }

                    RaisePropertyChanged(nameof(GroupsAndParameters));
                });
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void ConverterSelected(IParameterTypeConverter converter)
        {
            var row = converter as ParameterTypeConverter;
            if (row == null)
            {
                return;
            }

            SelectedItemIndex = GroupsAndParameters.IndexOf(converter);
            if (row.IsGroup)
            {
                _navigation.NavigateTo(WlcpNavigationService.PageKeys.ParameterList, row.Group);
            }
            else
            {
                _navigation.NavigateTo(row.EditPage, row.Parameter);
            }
        }

        private async void BlinkLeds()
        {
            try
            {
                await Device.BlinkLedsAsync();
            }
            catch (Exception e)
            {
                _logger?.Warning("Winking the drive's LEDs failed", e);
            }
        }
    }
}
