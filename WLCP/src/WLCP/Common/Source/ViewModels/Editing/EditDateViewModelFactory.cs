/*
 * Builds a date editor for a drive parameter. The date-time parameter factory turns the drive
 * parameter and its optional index into a DateTimeParameter, and the editor gets that together
 * with the shared dialog service and logger.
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
    public class EditDateViewModelFactory : IEditDateViewModelFactory
    {
        private readonly IDateTimeParameterFactory _parameterFactory;
        private readonly IWlcpDialogService _dialogService;
        private readonly ILogger _logger;

        public EditDateViewModelFactory(IDateTimeParameterFactory parameterFactory, IWlcpDialogService dialogService, ILogger logger)
        {
            _parameterFactory = parameterFactory;
            _dialogService = dialogService;
            _logger = logger;
        }

        public EditDateViewModel Create(IDeviceParameter parameter, byte? index)
        {
            // Each call makes a new editor, which cannot write until its value is loaded.
            return new EditDateViewModel(_parameterFactory.Create(parameter, index), _dialogService, _logger);
        }
    }
}
