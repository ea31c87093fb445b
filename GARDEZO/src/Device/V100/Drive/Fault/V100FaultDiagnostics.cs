/*
 * Reads the drive's faults through the HMI tool interface. GetFaultMenu maps the requested fault
 * set to a state filter, drops dynamic tables from the data table cache and asks the device to
 * rebuild its fault menu. It then builds a menu from the module and table the device returns.
 * GetFaults calls it and wraps each sub-menu as a fault element. GetFaultList throws
 * NotImplementedException.
 */
using GARDEZO.Common.Utils;
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.Base.Fault.Menu;
using GARDEZO.Device.V100.Transport;
using System;
using System.Collections.Generic;

namespace GARDEZO.Device.V100.Drive.Fault
{
    public class V100FaultDiagnostics : IFaultDiagnostics
    {
        private readonly Core.Transport.HMI.Object.IHandledToolInterface _handledToolInterface;
        private readonly IDataElementFactory _dataElementFactory;
        private readonly ICachedDataTableService _cachedDataTableService;
        private readonly IReferenceFactory _referenceFactory;
        private readonly ILogger _logger;

        /// <summary>
        /// Serializes GetFaultMenu so that one cache clear and device update finish before another
        /// begins.
        /// </summary>
        private readonly object _lock = new object();

        public V100FaultDiagnostics(Core.Transport.HMI.Object.IHandledToolInterface handledToolInterface, IDataElementFactory dataElementFactory, ICachedDataTableService cachedDataTableService, IReferenceFactory referenceFactory, ILogger logger)
        {
            _handledToolInterface = handledToolInterface;
            _dataElementFactory = dataElementFactory;
            _cachedDataTableService = cachedDataTableService;
            _referenceFactory = referenceFactory;
            _logger = logger;
        }

        public IServiceReturn<IList<IFaultStructure>> GetFaultList(Faults faults)
        {
            throw new NotImplementedException("Not supported in 100 platform devices!");
        }

        /// <summary>
        /// A failed menu request is passed on with its Error. On success only children that are
        /// menus become fault elements, and other children are skipped, so the list can be empty.
        /// </summary>
        public IServiceReturn<IList<IFaultElement>> GetFaults(Faults faults)
        {
            var faultMenu = GetFaultMenu(faults);

            if (!faultMenu.Ok)
            {
                return new ServiceReturn<IList<IFaultElement>> { Ok = false, Error = faultMenu.Error };
            }

            IList<IFaultElement> faultsList = new System.Collections.Generic.List<IFaultElement>();
            
            foreach (IMenuElement faultElement in faultMenu.Value.Children)
            {
                if (faultElement is IMenu)
                {
                    faultsList.Add(new MenuFaultToFaultElementConverter(faultElement as IMenu));
                }
            }
            
            return new ServiceReturn<IList<IFaultElement>> { Ok = true, Value = faultsList };
        }
        
        public IServiceReturn<IMenu> GetFaultMenu(Faults faults)
        {
            lock (_lock)
            {
                // Faults.Active maps to Active | Hold. History and any other value keep All.
                var faultState = FaultState.All;

                switch (faults)
                {
                    case Faults.Active:
                        faultState = FaultState.Active | FaultState.Hold;
                        break;
                    case Faults.History:
                        faultState = FaultState.All;
                        break;
                }

                // Dynamic tables are dropped before the update, so tables cached before it are not
                // reused.
                _cachedDataTableService.ClearDynamicTablesFromCache();

                IMtReference faultMenuReference;
                byte errorCode;

                // The byte error code is reinterpreted as sbyte for conversion, so 255 is
                // converted as -1, while ErrorCode keeps the raw 255.
                if (!_handledToolInterface.UpdateFaultMenu(faultState, FaultType.All, out faultMenuReference, out errorCode))
                {
                    return new ServiceReturn<IMenu>
                    {
                        Ok = false,
                        Error = V100StatusCodeConverter.ConvertToServiceError((sbyte)errorCode),
                        ErrorCode = errorCode
                    };
                }
                else
                {
                    // The menu is built from row 0 of the module and table the device reports. If
                    // the factory does not return an IMenu, the result is Ok = false with no Error
                    // set.
                    var rootMenu = _dataElementFactory.CreateMenuElement(
                      _referenceFactory.CreateHmiMtrReference(faultMenuReference.Module, faultMenuReference.Table, 0)) as IMenu;

                    if (rootMenu != null)
                        return new ServiceReturn<IMenu>() { Ok = true, Value = rootMenu};
                    else
                        return new ServiceReturn<IMenu>() { Ok = false };
                }
            }
        }
    }
}
