/*
 * Reads the drive's active or historic fault records one index at a time through the matching HMI
 * object and returns them either as fault structures or converted to fault elements. GetFaultList
 * picks the source from the Faults value and fills a list through LoadFaults, which requests
 * successive indexes until the device's reported last index is reached. GetFaults builds on that
 * list and converts each entry. Device failures reach callers as an Ok=false return rather than as
 * exceptions.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils;
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.Base.Fault.Struct;

namespace GARDEZO.Device.NXBase.Drive.Fault
{
    /// <summary>
    /// Fault diagnostics class for NXP
    /// </summary>
    public class NXFaultDiagnostics : IFaultDiagnostics
    {
        private readonly IActiveFaultCodeObject _activeFaultCodeObject;
        private readonly IFaultHistoryDataObject _faultHistoryDataObject;
        private readonly ILogger _logger;

        public NXFaultDiagnostics(IActiveFaultCodeObject activeFaultCodeObject, IFaultHistoryDataObject faultHistoryDataObject, ILogger logger)
        {
            _activeFaultCodeObject = activeFaultCodeObject;
            _faultHistoryDataObject = faultHistoryDataObject;
            _logger = logger;
        }

        public IServiceReturn<IMenu> GetFaultMenu(Faults faults)
        {
            throw new NotImplementedException("Not supported in this device type!");
        }

        /// <summary>
        /// Any Faults value other than Active or History gives Ok with an empty list. An exception
        /// while loading discards the entries already read and gives Ok=false with no Value.
        /// </summary>
        public IServiceReturn<IList<IFaultStructure>> GetFaultList(Faults faults)
        {
            IList<IFaultStructure> faultList = new List<IFaultStructure>();
            try
            {
                switch (faults)
                {
                    case Faults.Active:
                        LoadFaults(true, ref faultList);
                        break;
                    case Faults.History:
                        LoadFaults(false, ref faultList);
                        break;
                }
            }
            catch (Exception)
            {
                return new ServiceReturn<IList<IFaultStructure>> {Ok = false};
            }
            return new ServiceReturn<IList<IFaultStructure>> {Ok = true, Value = faultList};
        }

        /// <summary>
        /// An Ok=false from GetFaultList passes through. When the device reports no faults the
        /// result is Ok=true with a null Value rather than an empty list, so callers must check
        /// Value before reading its count.
        /// </summary>
        public IServiceReturn<IList<IFaultElement>> GetFaults(Faults faults)
        {
            var serviceReturn = GetFaultList(faults);
            if (!serviceReturn.Ok)
            {
                return new ServiceReturn<IList<IFaultElement>> { Ok = false };
            }
            if (serviceReturn.Value.Count == 0)
            {
                return new ServiceReturn<IList<IFaultElement>> { Ok = true };
            }
            IList<IFaultElement> faultList = new List<IFaultElement>();
            foreach (var fault in serviceReturn.Value)
            {
                faultList.Add(new FaultStructToFaultElementConverter(fault.FaultText, fault));
            }
            return new ServiceReturn<IList<IFaultElement>> { Ok = true, Value = faultList };
        }

        /// <summary>
        /// The device reports maxIndex on each call, which ends the loop early. The loop stops once
        /// the counter reaches maxIndex, so a reported 0xFF does not wrap the byte counter.
        /// </summary>
        private void LoadFaults(bool active, ref IList<IFaultStructure> faultList)
        {
            // Starting at 0xFF guarantees the first request, whose reply then sets the real limit.
            // Example: if the device reports 3, indexes 1, 2 and 3 are requested and the loop
            // breaks at 3.
            byte maxIndex = 0xFF;
            for (byte i = 1; i <= maxIndex; i++)
            {
                IFaultStructure structure;
                if (active)
                {
                    _activeFaultCodeObject.GetActiveFault(i, out maxIndex, out structure);
                }
                else
                {
                    _faultHistoryDataObject.GetHistoryFault(i, out maxIndex, out structure);
                }
                // Indexes that return no structure are skipped, so the list can be shorter than
                // the reported maxIndex.
                if (structure != null)
                {
                    faultList.Add(structure);
                }
                if (i == maxIndex) break;
            }
        }
    }
}
