using GalaSoft.MvvmLight.Command;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.Helpers.Views.Editing;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels.Editing
{
    /// <summary>
    /// Editor of a number: Value is its text, CurrentValue its place on the slider in percent of
    /// the parameter's range (the slider does nothing when the parameter has no range).
    /// </summary>
    public class EditNumericViewModel : EditValueViewModel<string>, IEditNumericViewModel
    {
        private readonly NumericParameter _parameter;
        private readonly IPercentageValue _percentage;
        private int _currentValue;
        private bool _isSliding;

        public EditNumericViewModel(NumericParameter parameter, IPercentageValue percentage, IWlcpDialogService dialogService, ILogger logger)
            : base(parameter, dialogService, logger)
        {
            _parameter = parameter;
            _percentage = percentage;
        }

        public string Value
        {
            get => Edited;
            set => Edit(value);
        }

        public int CurrentValue
        {
            get => _currentValue;
            set
            {
                // The slider set to where the value already is (as the screen does after a typed or
                // loaded value) leaves the value as it is.
                if (_percentage == null || !Set(ref _currentValue, value))
                {
                    return;
                }

                _isSliding = true;
                Edit(_parameter.Format(_percentage.FromPercentage(value)));
                _isSliding = false;
            }
        }

        public int Min => 0;

        public int Max => 100;

        public int Step => 1;

        public string MinValue => _parameter.MinText;

        public string MaxValue => _parameter.MaxText;

        public string Unit => _parameter.Unit;

        public RelayCommand SetValueCommand => WriteCommand;

        /// <summary>
        /// A typed or loaded value moves the slider; a value from the slider leaves it where it is.
        /// </summary>
        protected override void OnEdited()
        {
            RaisePropertyChanged(nameof(Value));
            if (!_isSliding && _percentage != null && _parameter.TryParse(Edited, out var number))
            {
                Set(nameof(CurrentValue), ref _currentValue, _percentage.ToPercentage(number));
            }
        }
    }
}
