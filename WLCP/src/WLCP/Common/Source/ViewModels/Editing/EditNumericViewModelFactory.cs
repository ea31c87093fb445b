/*
 * Builds a numeric editor in two steps. The numeric parameter factory makes the NumericParameter
 * for the drive parameter and its optional index. The percentage factory then makes the slider
 * mapping from that same NumericParameter, so the text and the slider work on one range.
 */
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.Helpers.Views.Editing;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Device;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels.Editing
{
    /// <summary>
    /// Editors over the values its parameter factory makes.
    /// </summary>
    public class EditNumericViewModelFactory : IEditNumericViewModelFactory
    {
        private readonly INumericParameterFactory _parameterFactory;
        private readonly IPercentageParameterFactory _percentageFactory;
        private readonly IWlcpDialogService _dialogService;
        private readonly ILogger _logger;

        public EditNumericViewModelFactory(INumericParameterFactory parameterFactory, IPercentageParameterFactory percentageFactory,
            IWlcpDialogService dialogService, ILogger logger)
        {
            _parameterFactory = parameterFactory;
            _percentageFactory = percentageFactory;
            _dialogService = dialogService;
            _logger = logger;
        }

        public EditNumericViewModel Create(IDeviceParameter parameter, byte? index)
        {
            var numeric = _parameterFactory.Create(parameter, index);
            // The editor accepts a null percentage value and then ignores slider moves, leaving
            // only typed entry.
            return new EditNumericViewModel(numeric, _percentageFactory.Create(numeric), _dialogService, _logger);
        }
    }
}
