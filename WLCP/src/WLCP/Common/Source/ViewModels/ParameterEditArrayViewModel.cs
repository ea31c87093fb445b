/*
 * Shows an array parameter one element at a time. On resume the base fills the header, then the
 * array factory builds one editor choice per element while the screen shows itself busy. The next
 * and previous commands move Current within that list, and CurrentViewModel and Max follow
 * Current. Each element's own editor writes it, so the screen has no confirm command of its own.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Resources;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.Helpers.Views.Editing;
using WLCP.Common.Source.ViewModels.Editing;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Connection;
using WLCP.Core.Device;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Edit screen of an array parameter: one page per element, each with the editor of its kind,
    /// which writes the element.
    /// </summary>
    public class ParameterEditArrayViewModel : ParameterEditViewModelBase
    {
        private readonly IArrayParameterFactory _arrayFactory;
        /// <summary>
        /// Starts empty, so Count is 0 and CurrentViewModel is null until the factory's list
        /// replaces it in ResumeAsync.
        /// </summary>
        private IList<IEditViewModelChoice> _elements = new List<IEditViewModelChoice>();
        private int _current;

        public ParameterEditArrayViewModel(IDeviceConnection deviceConnection, IArrayParameterFactory arrayFactory, IStringProvider stringProvider,
            IWlcpNavigation navigation, IWlcpDialogService dialogService, ILogger logger)
            : base(deviceConnection, stringProvider, navigation, dialogService, logger)
        {
            _arrayFactory = arrayFactory;
            MoveNextCommand = new RelayCommand(MoveNext);
            MovePreviousCommand = new RelayCommand(MovePrevious);
        }

        public int Count => _elements.Count;

        /// <summary>
        /// Index of the element shown.
        /// </summary>
        public int Current
        {
            get => _current;
            private set => Set(ref _current, value);
        }

        /// <summary>
        /// Null while the list is empty: a Count of 0 is not greater than a Current of 0, so
        /// bindings see no element before the factory has run.
        /// </summary>
        public IEditViewModelChoice CurrentViewModel => Count > Current ? _elements[Current] : null;

        public IEditViewModelChoice this[int index] => _elements[index];

        public bool Editable => IsEditable;

        /// <summary>
        /// Any type other than ByteString, and no parameter at all, gets the plain text hint.
        /// </summary>
        public string HintInputValue => Parameter?.Type == ParameterType.ByteString
            ? AppResources.Editing_ByteStringHint
            : AppResources.Editing_StringHint;

        /// <summary>
        /// The greatest time difference of the elements.
        /// </summary>
        public TimeSpan Max => (CurrentViewModel?.DifferenceViewModel as EditDifferenceViewModel)?.Max ?? TimeDifferenceParameter.DefaultMax;

        public string SelectDateText => AppResources.Editing_SelectDate;

        public string SelectTimeText => AppResources.Editing_SelectTime;

        public RelayCommand MoveNextCommand { get; }

        public RelayCommand MovePreviousCommand { get; }

        /// <summary>
        /// Each element page confirms with its own editor's command.
        /// </summary>
        protected override RelayCommand ConfirmCommand => null;

        public async Task ResumeAsync(object navigationParameter)
        {
            var parameter = ShowParameter(navigationParameter);
            if (parameter == null)
            {
                return;
            }

            // Read once before the await, so the factory keeps this resume's token for the whole
            // awaited run.
            var token = CancellationToken;
            await RunThinkingAsync(async () => _elements = await _arrayFactory.CreateAsync(parameter, token));
            // Each new array starts at its first element. Count and Max are raised by hand because
            // both are computed from the list and the current element.
            Current = 0;
            RaisePropertyChanged(nameof(Count));
            RaisePropertyChanged(nameof(Max));
        }

        private void MoveNext()
        {
            // Stops at the last element: with 3 elements Current stays at 2. With none, Count - 1
            // is -1, so Current stays 0.
            if (Current < Count - 1)
            {
                Current++;
            }
        }

        private void MovePrevious()
        {
            // Stops at the first element, so Current never goes below 0.
            if (Current > 0)
            {
                Current--;
            }
        }
    }
}
