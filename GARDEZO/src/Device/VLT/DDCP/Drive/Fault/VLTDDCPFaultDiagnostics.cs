/*
 * Builds fault elements for a VLT drive over DDCP. On the first call, GetFaults caches the alarm
 * descriptions from the alarm service, keyed by alarm number. It then takes one of two paths. For
 * active faults, it turns the trip, trip-lock and warning alarm numbers into elements. Otherwise,
 * it reads three logged variables plus their menu items and the alarm log, and builds logged fault
 * elements, giving the first two the captured snapshot data. The menu and list requests throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils;
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Core.Transport.DDCP.Alarms;
using GARDEZO.Core.Transport.DDCP.Language;
using GARDEZO.Core.Variable;
using GARDEZO.Device.VLT.Common.Drive.Fault;
using IReference = GARDEZO.Core.Common.Reference.IReference;

namespace GARDEZO.Device.VLT.DDCP.Drive.Fault
{
    public class VLTDDCPFaultDiagnostics : IFaultDiagnostics
    {
        private readonly IDDCPAlarmService _ddcpAlarmService;
        private readonly ILanguageService _languageService;
        private readonly IDataModelService _dataModelService;
        private readonly ICachedVariableValueService _variableValueService;
        private readonly IReferenceFactory _referenceFactory;
        private readonly ILogger _logger;

        /// <summary>
        /// Filled on the first GetFaults call and reused after that. It is never refreshed, so
        /// alarm texts are fetched once per instance.
        /// </summary>
        Dictionary<ushort, IAlarmDescription> _descriptions;

        public VLTDDCPFaultDiagnostics(IDDCPAlarmService ddcpAlarmService, 
                                        ILanguageService languageService,
                                        IDataModelService dataModelService,
                                        ICachedVariableValueService variableValueService,
                                        IReferenceFactory referenceFactory,
                                        ILogger logger)
        {
            _ddcpAlarmService = ddcpAlarmService;
            _languageService = languageService;
            _dataModelService = dataModelService;
            _variableValueService = variableValueService;
            _referenceFactory = referenceFactory;
            _logger = logger;
        }
        

        public IServiceReturn<IMenu> GetFaultMenu(Core.Drive.Fault.Faults faults)
        {
            //not used for vlt at the moment
            throw new NotSupportedException();
        }

        public IServiceReturn<IList<IFaultStructure>> GetFaultList(Core.Drive.Fault.Faults faults)
        {
            //not used for vlt at the moment
            throw new NotSupportedException();
        }

        public IServiceReturn<IList<IFaultElement>> GetFaults(Core.Drive.Fault.Faults faults)
        {
            if(_descriptions == null)
            {
                var allDescriptions = _ddcpAlarmService.GetAlarmTexts();
                _descriptions = new Dictionary<ushort, IAlarmDescription>();
                foreach (var description in allDescriptions)
                {
                    // When an alarm number repeats, the first description is kept. Calling Add on
                    // an existing key would throw.
                    if (!_descriptions.ContainsKey(description.AlarmNumber))
                    {
                        _descriptions.Add(description.AlarmNumber, description);
                    }
                }
            }

            var returnValue = new List<IFaultElement>();

            if (faults == Core.Drive.Fault.Faults.Active)
            {
                var responce = _ddcpAlarmService.GetActiveAlarms();
                foreach (var alarm in responce.TripAlarms)
                {
                    // Zero entries are skipped, so only nonzero alarm numbers become elements. A
                    // nonzero number with no cached description makes the dictionary indexer throw
                    // KeyNotFoundException.
                    if (alarm == 0) continue;
                    // Active alarms carry no parent, so they have no snapshot children. The alarm
                    // type records which list the number came from.
                    returnValue.Add(new VLTFaultElement(_descriptions[alarm], _languageService, null, VLTFaultElement.AlarmType.Trip));
                }

                foreach (var alarm in responce.TripLockAlarms)
                {
                    if (alarm == 0) continue;
                    returnValue.Add(new VLTFaultElement(_descriptions[alarm], _languageService, null, VLTFaultElement.AlarmType.TripLock));
                }

                foreach (var alarm in responce.Warnings)
                {
                    if (alarm == 0) continue;
                    returnValue.Add(new VLTFaultElement(_descriptions[alarm], _languageService, null, VLTFaultElement.AlarmType.Warning));
                }

                return new ServiceReturn<IList<IFaultElement>>{Ok = true, Value = returnValue};
            }
            else
            {
                // The log path reads three DDCP references in this order. values.Value[n] and
                // menuItems[n] follow the same order: entry 0 holds alarm numbers, entry 1 is
                // shown as text, and entry 2 is shown with a unit.
                var logRefs = new List<IReference>
                {
                    _referenceFactory.CreateDdcpReference(1530,0,0,0,true),
                    _referenceFactory.CreateDdcpReference(1531,0,0,0,true),
                    _referenceFactory.CreateDdcpReference(1532,0,0,0,true),
                };

                var values = _variableValueService.GetVariableValues(logRefs, null, null);
                // A null or failed read ends the call with Ok false and no value. Nothing read so
                // far is returned.
                if (values == null || !values.Ok) return new ServiceReturn<IList<IFaultElement>> { Ok = false };
                
                var menuItems = _dataModelService.GetMenuItems(logRefs);
                // Exactly three menu items are required, and none may be null. Only menuItems[2]
                // is used afterwards, for its unit.
                if(menuItems.Count != 3) return new ServiceReturn<IList<IFaultElement>>{Ok = false};
                if(menuItems[0] == null) return new ServiceReturn<IList<IFaultElement>> { Ok = false };
                if (menuItems[1] == null) return new ServiceReturn<IList<IFaultElement>> { Ok = false };
                if (menuItems[2] == null) return new ServiceReturn<IList<IFaultElement>> { Ok = false };

                // data.Descriptions is indexed 0 to 4 below, one entry per measured quantity, in
                // the same order as the element types.
                var data = _ddcpAlarmService.GetAlarmLog();

                string unit = menuItems[2].Unit;

                // Snapshot elements for the most recent logged alarm, one per quantity. Each
                // element gets both the short and the long snapshot arrays and picks out its own
                // field by type.
                var mostRecentAlaram = new VLTFaultListElement
                {
                    new VLTDDCPFaultLogElement(FaultLogElemntType.ExternalReference, _languageService, data.Descriptions[0], data.LoggedData.MostRecentAlarmShort, data.LoggedData.MostRecentAlarmLong),
                    new VLTDDCPFaultLogElement(FaultLogElemntType.MotorFrequency, _languageService, data.Descriptions[1], data.LoggedData.MostRecentAlarmShort, data.LoggedData.MostRecentAlarmLong),
                    new VLTDDCPFaultLogElement(FaultLogElemntType.MotorCurrent, _languageService, data.Descriptions[2], data.LoggedData.MostRecentAlarmShort, data.LoggedData.MostRecentAlarmLong),
                    new VLTDDCPFaultLogElement(FaultLogElemntType.MotorVoltage, _languageService, data.Descriptions[3], data.LoggedData.MostRecentAlarmShort, data.LoggedData.MostRecentAlarmLong),
                    new VLTDDCPFaultLogElement(FaultLogElemntType.DcLinkVoltage, _languageService, data.Descriptions[4], data.LoggedData.MostRecentAlarmShort, data.LoggedData.MostRecentAlarmLong),
                };
                // The same five quantities, built from the second most recent alarm's snapshot
                // arrays.
                var secondAlaram = new VLTFaultListElement
                {
                    new VLTDDCPFaultLogElement(FaultLogElemntType.ExternalReference, _languageService, data.Descriptions[0], data.LoggedData.SecondMostRecentAlarmShort, data.LoggedData.SecondMostRecentAlarmLong),
                    new VLTDDCPFaultLogElement(FaultLogElemntType.MotorFrequency, _languageService, data.Descriptions[1], data.LoggedData.SecondMostRecentAlarmShort, data.LoggedData.SecondMostRecentAlarmLong),
                    new VLTDDCPFaultLogElement(FaultLogElemntType.MotorCurrent, _languageService, data.Descriptions[2], data.LoggedData.SecondMostRecentAlarmShort, data.LoggedData.SecondMostRecentAlarmLong),
                    new VLTDDCPFaultLogElement(FaultLogElemntType.MotorVoltage, _languageService, data.Descriptions[3], data.LoggedData.SecondMostRecentAlarmShort, data.LoggedData.SecondMostRecentAlarmLong),
                    new VLTDDCPFaultLogElement(FaultLogElemntType.DcLinkVoltage, _languageService, data.Descriptions[4], data.LoggedData.SecondMostRecentAlarmShort, data.LoggedData.SecondMostRecentAlarmLong),
                };

              
                // The loop runs over the entries of the first variable. values.Value[1] and
                // values.Value[2] are read at the same index, so they must hold at least as many
                // entries.
                for (int i = 0; i < values.Value[0].Count; i++)
                {
                    // The double is truncated to ushort, both for this zero test and as the
                    // dictionary key. For example, 14.0 becomes key 14, and 0 skips the entry.
                    if ((ushort)values.Value[0][i].ValueAsDouble == 0) continue;
                    IFaultElement parent = null;

                    // Only positions 0 and 1 get a parent holding snapshot data; later entries get
                    // null. The choice follows position, so if a zero at index 0 is skipped, index
                    // 1 still gets secondAlaram.
                    switch (i)
                    {
                        case 0:
                            parent = mostRecentAlaram;
                            break;
                        case 1:
                            parent = secondAlaram;
                            break;
                    }
                    
                    // Value[1][i] is passed as a string, and Value[2][i] has the unit from
                    // menuItems[2] appended with no separator. For example, "400" and "V" give
                    // "400V".
                    returnValue.Add(new VLTFaultElement(_descriptions[(ushort)values.Value[0][i].ValueAsDouble], _languageService, parent, 
                                                        VLTFaultElement.AlarmType.Unknown, values.Value[1][i].ValueAsString, 
                                                        values.Value[2][i].ValueAsString + unit));
                }

                // The log path returns Ok with the built list, which may be empty when every
                // logged number is zero.
                return new ServiceReturn<IList<IFaultElement>>{Ok = true, Value = returnValue};
            }
        }
    }
}
