/*
 * Runs the drive's setup wizard page by page. StartWizardAsync must succeed first; then
 * GetWizardPageDescriptionAsync fetches a page, and ShowPage loads its first two visible
 * parameters into the two Slot objects that back every bound First and Second property. Edits made
 * through the value text or the slider are stored into the slot's current element. Next writes
 * only the elements that differ from Original, asks the drive to change screen, and then reads the
 * page again whatever the outcome. A refused Back, a page the drive reports as not running, or a
 * failed start raises Closed; StopWizardAsync acts once per successful start.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Resources;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Core.Connection;
using WLCP.Core.Device;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Setup wizard of the drive: starts it, shows the current page (a single parameter, or two
    /// side by side; numeric or choice-list; single values or arrays, one pager page per array
    /// element), writes the changed values and moves to the next page, or back. When the drive
    /// reports no running page the wizard is at its end and the screen closes (closing stops it).
    /// </summary>
    public class WizardViewModel : WlcpViewModelBase
    {
        /// <summary>
        /// One parameter place of the page ("First" or "Second").
        /// </summary>
        private sealed class Slot
        {
            public Slot(string suffix)
            {
                Suffix = suffix;
            }

            public string Suffix { get; }

            /// <summary>
            /// Null when the page has fewer visible parameters than this slot's place.
            /// </summary>
            public IWizardParameter Parameter;
            /// <summary>
            /// One-based position in the page's full parameter list, hidden parameters included; 0
            /// for an empty slot. Sent with every write.
            /// </summary>
            public byte ParameterIndex;
            public string Text;
            public string Unit;
            public bool IsChoice;
            public bool IsArray;
            public List<IWizardParameterChoice> Items = new List<IWizardParameterChoice>();
            /// <summary>
            /// (drive index, value) pairs as the drive reported them; edits replace the value in
            /// place.
            /// </summary>
            public IList<(int index, double value)> Values = new List<(int index, double value)>();
            /// <summary>
            /// Copy taken at load; WriteAsync compares against it so only changed values are
            /// written.
            /// </summary>
            public List<(int index, double value)> Original = new List<(int index, double value)>();
            public double Min;
            public double Max;
            /// <summary>
            /// Decimal places of the value; always 0 for choice lists.
            /// </summary>
            public int Scale;
            public int CurrentIndex;
            public string CurrentValue;
            public int Percent;
            /// <summary>
            /// Position in Items, not the choice's value.
            /// </summary>
            public int SelectedItemValue;
        }

        private readonly IWlcpDialogService _dialogService;
        private readonly ILogger _logger;
        private readonly Slot _first = new Slot("First");
        private readonly Slot _second = new Slot("Second");
        /// <summary>
        /// Null when no page is shown, which disables Next.
        /// </summary>
        private IWizardPageDescription _page;
        /// <summary>
        /// Set after a successful start and cleared by StopWizardAsync, so the drive's wizard is
        /// stopped at most once per start.
        /// </summary>
        private bool _isRunning;
        private ScreenType _screenType;

        public WizardViewModel(IDeviceConnection deviceConnection, IWlcpDialogService dialogService, ILogger logger)
            : base(deviceConnection)
        {
            _dialogService = dialogService;
            _logger = logger;
            Title = AppResources.Wizard_Title;
            // Next is enabled only with a page shown and no work running. ShowPage raises
            // CanExecuteChanged after each new page.
            ValueSelectedCommand = new RelayCommand(Next, CanMove);
            BackCommand = new RelayCommand(Back, () => !IsThinking);
            MoveNextCommand = new RelayCommand<bool>(MoveNext);
            InfoCommand = new RelayCommand<bool>(Info);
        }

        /// <summary>
        /// The wizard ended, did not start or was left on its first page: its screen closes.
        /// </summary>
        public event EventHandler Closed;

        public string WizardPageTitle => AppResources.Wizard_Title;

        public string NextButtonLabel => AppResources.Wizard_Next;

        public string BackButtonLabel => AppResources.Wizard_Back;

        /// <summary>
        /// The busy state, for bindings that take it from a separate object.
        /// </summary>
        public WizardViewModel ThinkingVm => this;

        /// <summary>
        /// Writes the page's values and goes to the next page.
        /// </summary>
        public ICommand ValueSelectedCommand { get; }

        /// <summary>
        /// Goes to the previous page; on the first page leaves the wizard.
        /// </summary>
        public ICommand BackCommand { get; }

        /// <summary>
        /// The pager of the first (true) or second (false) parameter moved to
        /// CurrentArrayIndexFirst/Second: shows that element.
        /// </summary>
        public RelayCommand<bool> MoveNextCommand { get; }

        /// <summary>
        /// Shows the help of the first (true) or second (false) parameter.
        /// </summary>
        public RelayCommand<bool> InfoCommand { get; }

        /// <summary>
        /// Layout of the current page; raised on every new page.
        /// </summary>
        public ScreenType ScreenType => _screenType;

        public string ParameterTextFirst => _first.Text;

        public string ParameterTextSecond => _second.Text;

        public string UnitFirst => _first.Unit;

        public string UnitSecond => _second.Unit;

        public bool IsChoiceListParameterFirst => _first.IsChoice;

        public bool IsChoiceListParameterSecond => _second.IsChoice;

        public List<IWizardParameterChoice> ValueItemsFirst => _first.Items;

        public List<IWizardParameterChoice> ValueItemsSecond => _second.Items;

        /// <summary>
        /// Element count of an array parameter; 0 for a single value.
        /// </summary>
        public int ArrayCountFirst => _first.IsArray ? _first.Values.Count : 0;

        public int ArrayCountSecond => _second.IsArray ? _second.Values.Count : 0;

        /// <summary>
        /// (drive index, value) of each element; one element for a single value.
        /// </summary>
        public IList<(int index, double value)> ArrayValuesFirst => _first.Values;

        public IList<(int index, double value)> ArrayValuesSecond => _second.Values;

        public double MinValueFirst => _first.Min;

        public double MinValueSecond => _second.Min;

        public double MaxValueFirst => _first.Max;

        public double MaxValueSecond => _second.Max;

        public int CurrentArrayIndexFirst
        {
            get => _first.CurrentIndex;
            // Set by the pager without notification; MoveNextCommand then shows the element at
            // this index.
            set => _first.CurrentIndex = value;
        }

        public int CurrentArrayIndexSecond
        {
            get => _second.CurrentIndex;
            set => _second.CurrentIndex = value;
        }

        /// <summary>
        /// The shown value: a number as text, or for a choice list the position of the choice.
        /// </summary>
        public string CurrentValueFirst
        {
            get => _first.CurrentValue;
            set => SetCurrentValue(_first, value);
        }

        public string CurrentValueSecond
        {
            get => _second.CurrentValue;
            set => SetCurrentValue(_second, value);
        }

        /// <summary>
        /// The shown value as a percentage of the range (slider).
        /// </summary>
        public int CurrentValuePercentFirst
        {
            get => _first.Percent;
            set => SetPercent(_first, value);
        }

        public int CurrentValuePercentSecond
        {
            get => _second.Percent;
            set => SetPercent(_second, value);
        }

        /// <summary>
        /// Position of the chosen item in ValueItems.
        /// </summary>
        public int SelectedItemValueFirst
        {
            get => _first.SelectedItemValue;
            // Set by the binding without notification; WriteAsync reads it when writing a choice.
            set => _first.SelectedItemValue = value;
        }

        public int SelectedItemValueSecond
        {
            get => _second.SelectedItemValue;
            set => _second.SelectedItemValue = value;
        }

        /// <summary>
        /// Starts the drive's wizard; false (after telling the user and closing) when it did not.
        /// </summary>
        public async Task<bool> StartWizardAsync()
        {
            // Cancels any work still running before starting.
            CancelPendingWork();
            IWizardStartStopResult result = null;
            try
            {
                var device = Device;
                // Without a device the result stays null, which counts as a failed start.
                await RunThinkingAsync(async () => result = device == null ? null : await device.StartWizardAsync(CancellationToken));
            }
            catch (Exception e)
            {
                _logger?.Error("Starting the wizard failed", e);
            }

            if (result == null || !result.Ok)
            {
                // Shows the drive's own text when it gave a result, otherwise the generic
                // start-failure message.
                await _dialogService.ShowErrorAsync(AppResources.Wizard_ErrorTitle, result?.Text ?? AppResources.Wizard_StartFailedMessage, AppResources.General_Ok);
                Closed?.Invoke(this, EventArgs.Empty);
                return false;
            }

            _isRunning = true;
            return true;
        }

        /// <summary>
        /// Reads and shows the current page; at the wizard's end closes the screen.
        /// </summary>
        public async Task GetWizardPageDescriptionAsync()
        {
            IWizardPageDescription page = null;
            try
            {
                var device = Device;
                await RunThinkingAsync(async () => page = device == null ? null : await device.GetWizardPageDescriptionAsync(CancellationToken));
            }
            catch (Exception e)
            {
                _logger?.Error("Reading the wizard page failed", e);
            }

            // No page, a failed read or a page no longer running all end the wizard: the page is
            // cleared and the screen is told to close.
            if (page == null || !page.IsRunning)
            {
                _page = null;
                Closed?.Invoke(this, EventArgs.Empty);
                return;
            }

            ShowPage(page);
        }

        /// <summary>
        /// Stops the drive's wizard (the screen closes).
        /// </summary>
        public async Task StopWizardAsync()
        {
            if (!_isRunning)
            {
                return;
            }

            // Flags are cleared before awaiting, so a second call during the stop returns at once.
            _isRunning = false;
            _page = null;
            CancelPendingWork();
            try
            {
                var device = Device;
                if (device != null)
                {
                    await device.StopWizardAsync(CancellationToken);
                }
            }
            catch (Exception e)
            {
                // A failed stop is only logged; the view model already counts the wizard as
                // stopped.
                _logger?.Warning("Stopping the wizard failed", e);
            }
        }

        private bool CanMove()
        {
            return !IsThinking && _page != null;
        }

        private void ShowPage(IWizardPageDescription page)
        {
            _page = page;
            var parameters = page.Parameters ?? new List<IWizardParameter>();
            // Only visible parameters fill the slots, in list order; a third visible parameter is
            // not shown.
            var visible = parameters.Where(p => p.IsVisible).ToList();
            Load(_first, visible.Count > 0 ? visible[0] : null, parameters, page);
            Load(_second, visible.Count > 1 ? visible[1] : null, parameters, page);
            // Pages without a layout are shown as a single view.
            _screenType = page.ScreenType ?? ScreenType.SingleView;
            RaisePropertyChanged(nameof(ScreenType));
            (ValueSelectedCommand as RelayCommand)?.RaiseCanExecuteChanged();
        }

        private void Load(Slot slot, IWizardParameter parameter, IList<IWizardParameter> parameters, IWizardPageDescription page)
        {
            slot.Parameter = parameter;
            // Example: with the list [hidden, A, B], B is second among the visible parameters and
            // gets position 3. An empty slot gets IndexOf's -1 plus one, 0.
            slot.ParameterIndex = (byte)(parameters.IndexOf(parameter) + 1);
            // An empty first slot shows the page text instead, so a page without parameters still
            // has a label.
            slot.Text = parameter?.Text ?? (slot == _first ? page.Text : null);
            slot.Unit = parameter?.UnitText;
            slot.IsChoice = parameter?.IsChoiceListParameter ?? false;
            slot.IsArray = parameter?.IsArrayParameter ?? false;
            slot.Items = parameter?.Choices?.ToList() ?? new List<IWizardParameterChoice>();
            slot.Scale = slot.IsChoice ? 0 : parameter?.Scale ?? 0;
            // Limits arrive raw and are divided by 10^Scale: raw 500 with Scale 1 gives 50.0.
            // Choice lists and empty slots get 0 for both.
            slot.Min = slot.IsChoice || parameter == null ? 0 : Scaled(slot, parameter.Min ?? 0);
            slot.Max = slot.IsChoice || parameter == null ? 0 : Scaled(slot, parameter.Max ?? 0);
            // An array keeps its elements' drive indices; a single value becomes one element with
            // index 0.
            slot.Values = parameter == null
                ? new List<(int index, double value)>()
                : slot.IsArray ? parameter.ArrayValues.ToList() : new List<(int index, double value)> { (0, parameter.Value) };
            slot.Original = slot.Values.ToList();
            slot.CurrentIndex = 0;
            // Each name plus the slot's suffix is a public property, for example "UnitFirst", so
            // the whole slot is re-read by bindings.
            foreach (var name in new[] { "ParameterText", "Unit", "IsChoiceListParameter", "ValueItems", "ArrayCount", "ArrayValues", "MinValue", "MaxValue" })
            {
                RaisePropertyChanged(name + slot.Suffix);
            }

            // The pager starts at the first element.
            ShowElement(slot);
        }

        private void MoveNext(bool first)
        {
            ShowElement(first ? _first : _second);
        }

        private void ShowElement(Slot slot)
        {
            // An index outside the elements, for example on an empty slot, shows empty text and 0
            // percent.
            if (slot.CurrentIndex < 0 || slot.CurrentIndex >= slot.Values.Count)
            {
                slot.CurrentValue = string.Empty;
                slot.Percent = 0;
            }
            else if (slot.IsChoice)
            {
                var value = (int)slot.Values[slot.CurrentIndex].value;
                // The element's value is looked up among the choices, and CurrentValue shows its
                // position. A value missing from the list makes FindIndex return -1, which is
                // raised to position 0.
                slot.SelectedItemValue = Math.Max(0, slot.Items.FindIndex(c => c.Value == value));
                slot.CurrentValue = slot.SelectedItemValue.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                var value = slot.Values[slot.CurrentIndex].value;
                slot.CurrentValue = Format(slot, value);
                slot.Percent = ToPercent(slot, value);
            }

            RaisePropertyChanged("CurrentValue" + slot.Suffix);
            RaisePropertyChanged("CurrentValuePercent" + slot.Suffix);
        }

        private void SetCurrentValue(Slot slot, string text)
        {
            // An unchanged text does nothing, so a binding echoing the same value raises no
            // further events.
            if (slot.CurrentValue == text)
            {
                return;
            }

            slot.CurrentValue = text;
            RaisePropertyChanged("CurrentValue" + slot.Suffix);
            // Choice text and text that does not parse in the current culture are only shown, not
            // stored; WriteAsync rejects the latter later.
            if (slot.IsChoice || !double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out var value))
            {
                return;
            }

            slot.Percent = ToPercent(slot, value);
            RaisePropertyChanged("CurrentValuePercent" + slot.Suffix);
            StoreElement(slot, value);
        }

        private void SetPercent(Slot slot, int percent)
        {
            if (slot.Percent == percent)
            {
                return;
            }

            slot.Percent = percent;
            RaisePropertyChanged("CurrentValuePercent" + slot.Suffix);
            // The slider position is mapped into the range and rounded to the scale. Example: Min
            // 10, Max 60, Scale 0 and 37 percent give 28.5, which Math.Round rounds to even, 28.
            var value = Math.Round(slot.Min + (slot.Max - slot.Min) * percent / 100.0, slot.Scale);
            slot.CurrentValue = Format(slot, value);
            RaisePropertyChanged("CurrentValue" + slot.Suffix);
            StoreElement(slot, value);
        }

        private static void StoreElement(Slot slot, double value)
        {
            // Keeps the element's drive index and replaces only its value; an index outside the
            // elements stores nothing.
            if (slot.CurrentIndex >= 0 && slot.CurrentIndex < slot.Values.Count)
            {
                slot.Values[slot.CurrentIndex] = (slot.Values[slot.CurrentIndex].index, value);
            }
        }

        private async void Next()
        {
            var page = _page;
            if (page == null)
            {
                return;
            }

            var accepted = false;
            try
            {
                var device = Device;
                await RunThinkingAsync(async () =>
                {
                    // The second slot is written only on a split-view page. The && chain stops at
                    // the first refusal, so no screen change is requested after a rejected value.
                    accepted = await WriteAsync(device, _first) && (page.ScreenType != ScreenType.SplitView || await WriteAsync(device, _second));
                    accepted = accepted && await device.ChangeWizardScreenAsync(page, CancellationToken);
                });
            }
            catch (Exception e)
            {
                _logger?.Error("Moving to the next wizard page failed", e);
            }

            // Every kind of failure shows the same rejection message.
            if (!accepted)
            {
                await _dialogService.ShowErrorAsync(AppResources.Wizard_ErrorTitle, AppResources.Wizard_ValueRejectedMessage, AppResources.General_Ok);
            }

            // The page is read again in every case; after a rejection this reloads the slots from
            // the drive and drops the unsaved edits.
            await GetWizardPageDescriptionAsync();
        }

        /// <summary>
        /// Writes the slot's changed values (raw: scaled back to integers); false when the drive
        /// refused one or the shown text is no number.
        /// </summary>
        private async Task<bool> WriteAsync(IDevice device, Slot slot)
        {
            if (slot.Parameter == null)
            {
                // An empty slot counts as written.
                return true;
            }

            if (!slot.IsArray)
            {
                double value;
                if (slot.IsChoice)
                {
                    // A selected position outside Items is treated as a refusal.
                    if (slot.SelectedItemValue < 0 || slot.SelectedItemValue >= slot.Items.Count)
                    {
                        return false;
                    }

                    value = slot.Items[slot.SelectedItemValue].Value;
                }
                else if (!double.TryParse(slot.CurrentValue, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                {
                    return false;
                }

                // Unchanged values skip the write. Raw scales back to an integer: 18.5 with Scale
                // 1 is sent as 185.
                return value == slot.Original[0].value
                       || await device.ChangeWizardParameterValueAsync(Raw(slot, value), CancellationToken, slot.ParameterIndex);
            }

            // Each changed array element is written with its drive index. The loop stops at the
            // first refusal, and writes that were already accepted stay on the drive.
            for (var i = 0; i < slot.Values.Count; i++)
            {
                if (slot.Values[i].value != slot.Original[i].value
                    && !await device.ChangeWizardParameterValueAsync(Raw(slot, slot.Values[i].value), CancellationToken, slot.ParameterIndex, (ushort)slot.Values[i].index, true))
                {
                    return false;
                }
            }

            return true;
        }

        private async void Back()
        {
            var moved = false;
            try
            {
                var device = Device;
                // Without a page or a device the move counts as refused.
                await RunThinkingAsync(async () => moved = _page != null && device != null && await device.ChangeWizardToPreviousScreenAsync(CancellationToken));
            }
            catch (Exception e)
            {
                _logger?.Warning("Moving to the previous wizard page failed", e);
            }

            if (moved)
            {
                await GetWizardPageDescriptionAsync();
            }
            else
            {
                // Any refused or failed move back closes the screen.
                Closed?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Info(bool first)
        {
            var slot = first ? _first : _second;
            // Uses the parameter's help, or the page's help when the slot has no parameter or the
            // parameter has none.
            var help = slot.Parameter?.Help ?? _page?.Help;
            // The dialog is not awaited; its single OK button runs an empty action.
            _dialogService.ShowInfoDialogAsync(slot.Text, help, new List<string> { AppResources.General_Ok }, new List<Action> { () => { } }, null);
        }

        private static double Scaled(Slot slot, double raw)
        {
            // Raw 1234 with Scale 2 gives 12.34.
            return raw / Math.Pow(10, slot.Scale);
        }

        private static int Raw(Slot slot, double value)
        {
            return (int)Math.Round(value * Math.Pow(10, slot.Scale));
        }

        private static string Format(Slot slot, double value)
        {
            // Scale 2 gives the format "F2", so 3.14159 shows as 3.14 with the current culture's
            // decimal separator.
            return value.ToString("F" + slot.Scale, CultureInfo.CurrentCulture);
        }

        private static int ToPercent(Slot slot, double value)
        {
            if (slot.Max <= slot.Min)
            {
                // An empty or inverted range gives 0, which also covers choice lists and empty
                // slots.
                return 0;
            }

            // Clamped to 0 to 100: with Min 10 and Max 60, a value of 35 gives 50, and a value of
            // 70 would give 120, which is clamped to 100.
            return (int)Math.Max(0, Math.Min(100, Math.Round((value - slot.Min) * 100 / (slot.Max - slot.Min))));
        }
    }
}
