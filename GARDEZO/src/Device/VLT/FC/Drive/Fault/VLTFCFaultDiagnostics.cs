/*
 * Builds the stored fault list by reading parameters 1530, 1531 and 1532 together as menu items
 * through the data model service. Each nonzero entry of the first parameter becomes a
 * VLTFaultElement, paired with the entries at the same index in the other two. Active faults, the
 * fault menu and the fault list are not read and throw NotImplementedException.
 */
using System.Collections.Generic;
using GARDEZO.Common.Utils;
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Device.VLT.Common.Drive.Fault;

namespace GARDEZO.Device.VLT.FC.Drive.Fault
{
	public class VLTFCFaultDiagnostics : IFaultDiagnostics
	{
		private readonly IDataModelService _dataModelService;
		private readonly IReferenceFactory _referenceFactory;
		private readonly ILogger _logger;

		public VLTFCFaultDiagnostics(IDataModelService dataModelService, IReferenceFactory referenceFactory, ILogger logger)
		{
			_dataModelService = dataModelService;
			_referenceFactory = referenceFactory;
			_logger = logger;
		}

		public IServiceReturn<IMenu> GetFaultMenu(Faults faults)
		{
			throw new System.NotImplementedException();
		}

		public IServiceReturn<IList<IFaultStructure>> GetFaultList(Faults faults)
		{
			throw new System.NotImplementedException();
		}

		public IServiceReturn<IList<IFaultElement>> GetFaults(Faults faults)
		{
			var faultElements = new List<IFaultElement>();

			if (faults.Equals(Faults.Active))
			{
				throw new System.NotImplementedException("Reading active faults through FC protocol not supported!");
			}
			else
			{
				var menuItems = _dataModelService.GetMenuItems(new List<IReference>
				{
					_referenceFactory.CreateFcReference(1530, 0, 0, 0),
					_referenceFactory.CreateFcReference(1531, 0, 0, 0),
					_referenceFactory.CreateFcReference(1532, 0, 0, 0)
				});

				// Any missing item gives Ok false with no value.
				if (menuItems.Count != 3 || menuItems[0] == null || menuItems[1] == null || menuItems[2] == null)
				{
					return new ServiceReturn<IList<IFaultElement>> { Ok = false };
				}

				// Entries are walked by the first item's count, so the other two items need at
				// least as many entries.
				for (var i = 0; i < menuItems[0].Value.Count; i++)
				{
					// Entries whose first value truncates to 0 are skipped: values 12, 0 and 7
					// give elements from indices 0 and 2.
					if ((ushort)menuItems[0].Value[i].ValueAsDouble != 0)
					{
						// The unit is appended straight to the third value's text, with no space
						// between them.
						faultElements.Add(new VLTFaultElement(
							menuItems[0].Value[i].ValueAsString,
							menuItems[1].Value[i].ValueAsString,
							menuItems[2].Value[i].ValueAsString + menuItems[2].Unit));
					}
				}

				return new ServiceReturn<IList<IFaultElement>>
				{
					Ok = true,
					Value = faultElements
				};
			}
		}
	}
}
