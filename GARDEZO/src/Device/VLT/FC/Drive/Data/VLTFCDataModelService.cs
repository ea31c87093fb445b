/*
 * Presents the FC parameter set as a single "All Parameters" root menu and builds menu items from
 * parameter metadata plus live values. GetMenu builds references for a range of parameter numbers
 * once and caches the result in _menuItems, so later calls reuse it whatever element they pass.
 * ReadMenuItems serves both GetMenu and GetMenuItems: it fetches metadata per reference from
 * IFCDataModelService and reads every current value in one batched call to IVariableValueService.
 * It then pairs the values back to the metadata by position, keeping a null slot wherever metadata
 * was missing.
 */
using System.Collections.Generic;
using System.Linq;
using GARDEZO.Common.Utils;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.IO.Compression;
using GARDEZO.Core.Transport.FC.DataModel;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Variable.Formatting;

namespace GARDEZO.Device.VLT.FC.Drive.Data
{
	public class VLTFCDataModelService : IDataModelService
	{
		private readonly IFCDataModelService _dataModelService;
		private readonly IVariableValueService _variableValueService;
		private readonly IReferenceFactory _referenceFactory;
		private ILogger _logger;
		/// <summary>
		/// Cache of every item from the first GetMenu scan, null slots included.
		/// </summary>
		private IList<IMenuItem> _menuItems;
		/// <summary>
		/// Highest parameter number scanned when the menu reference gives no upper bound: the
		/// 12-bit PNU of a telegram ends at 4095, and higher numbers would read lower ones again.
		/// </summary>
		private const ushort LastId = 4095;

		public VLTFCDataModelService(IFCDataModelService dataModelService,
			IVariableValueService variableValueService,
			IReferenceFactory referenceFactory,
			ILogger logger)
		{
			_dataModelService = dataModelService;
			_variableValueService = variableValueService;
			_referenceFactory = referenceFactory;
			_logger = logger;
		}

		public string GetDataTypeName(ushort dataType)
		{
			// Enum.GetName gives null when no FcDataType member has this value.
			return System.Enum.GetName(typeof (FcDataType), dataType);
		}

		public IList<IMenuElement> GetRootMenu(MenuType menuType = MenuType.Main, IArchive supportArchive = null, Progress progress = null)
		{
			// Reference 0 makes GetMenu scan from parameter 1 up to LastId.
			return GetRootMenu(_referenceFactory.CreateFcReference(0, 0, 0, 0));

		}

		public IList<IMenuElement> GetRootMenu(IReference reference)
		{
			return new List<IMenuElement>
			{
				new VLTFCMenuElement
				{
					HelpText = "All Parameters",
					IsMenu = true,
					IsVisible = true,
					MenuIndex = "0",
					Reference = reference,
					Text = "All Parameters"
				}
			};
		}

		public IList<IMenuElement> GetMenu(IMenuElement reference)
		{
			if (_menuItems == null)
			{
				var allReferences = new List<IReference>();
				// A 0 start or end means an open end, so the root reference scans 1 through 4095,
				// building 4095 references with one metadata request each.
				var firstParameter = reference.Reference.ParameterIndex == 0 ? 1 : reference.Reference.ParameterIndex;
				var lastParameter = reference.Reference.LastParameterIndex == 0 ? LastId : reference.Reference.LastParameterIndex;
				for (ushort i = (ushort)firstParameter; i <= lastParameter; i++)
				{
					allReferences.Add(_referenceFactory.CreateFcReference(i, 0, 0, 0));
				}
				_menuItems = ReadMenuItems(allReferences);
			}
			var elements = new List<IMenuElement>();
			foreach (var item in _menuItems)
			{
				// Parameters with no metadata are dropped from the returned list but stay in the
				// cache.
				if(item != null) elements.Add(item);
			}

			return elements;
		}

		public IList<IMenuItem> GetMenuItems(IList<IMenuElement> elements)
		{
			List<IReference> references = new List<IReference>();
			foreach (var element in elements)
			{
				references.Add(element.Reference);
			}
			return GetMenuItems(references);
		}

		public IList<IMenuItem> GetMenuItems(IList<IReference> references)
		{
			// Null input gives null, and an empty list gives a new empty list without any read.
			if (references == null) return null;
			if (references.Count == 0) return new List<IMenuItem>();
			return ReadMenuItems(references);
		}

		public IEnumerable<IVariable> GetVariables(VariableType type, IArchive supportArchive = null)
		{
			return null;
		}

		public IList<IRestoreReference> GetParameterRestoreList()
		{
			throw new System.NotImplementedException();
		}

		public void StartStopParameterRestore(bool start)
		{
			throw new System.NotImplementedException();
		}

		public bool SetPassword(string password) // Not supported
		{
			throw new System.NotImplementedException();
		}

		private IList<IMenuItem> ReadMenuItems(IList<IReference> references)
		{
			IList<IFCMenuItem> fcMenuItems = new List<IFCMenuItem>();

			foreach (var reference in references)
			{
				// Null results stay in place so each slot lines up with its input reference.
				fcMenuItems.Add(_dataModelService.GetMenuChildren(reference.ParameterOrMenuNumber));
			}

			IList<IMenuItem> menuItems = new List<IMenuItem>();
			List<IReference> fcReferences = new List<IReference>();
			List<ushort> dataTypes = new List<ushort>();
			List<string> conversionIndeces = new List<string>();
			List<IFCMenuItem> choiceItems = new List<IFCMenuItem>(); 
			foreach (var fcMenuItem in fcMenuItems)
			{
				if (fcMenuItem != null)
				{
					// Reads target the last array element: NumberOfElements 5 gives index 4, and 0
					// or 1 gives index 0.
					var arrayIndex = fcMenuItem.NumberOfElements == 0 ? byte.MinValue : (byte)(fcMenuItem.NumberOfElements - 1);
					// MenuIndex text is parsed as the parameter number; ushort.Parse throws on
					// non-numeric text.
					fcReferences.Add(_referenceFactory.CreateFcReference(ushort.Parse(fcMenuItem.MenuIndex), 0, 0, arrayIndex));
					// fcReferences, dataTypes and conversionIndeces stay aligned, one entry per
					// non-null metadata item, as the batched read expects.
					dataTypes.Add((ushort)fcMenuItem.DataType);

					if (FcTypeConverter.IsTimeType((ushort)fcMenuItem.DataType))
					{
						conversionIndeces.Add(null);
					}
					else
					{
						conversionIndeces.Add(fcMenuItem.ConversionIndex);
					}

					if (fcMenuItem.TextAvailable)
					{
						choiceItems.Add(fcMenuItem);
					}
				}
			}
			var currentValues = _variableValueService.GetVariableValues(fcReferences, dataTypes, conversionIndeces);
			// c counts the null metadata seen so far, so i - c indexes the compacted lists: for
			// metadata [A, null, B], i = 2 and c = 1 pick entry 1, which is B.
			var c = 0;
			for (int i = 0; i < fcMenuItems.Count; i++)
			{
				if (fcMenuItems[i] == null)
				{
					menuItems.Add(null);
					c++;
				}
				else
				{
					List<VLTFCConversionPair> choices = null;
					// Metadata with text available gets an empty choice list, and all other
					// metadata gets null.
					if (choiceItems.Contains(fcMenuItems[i]))
					{
						choices = new List<VLTFCConversionPair>();
					}
					var value1 = currentValues.Value[i - c];
					menuItems.Add(new VLTFCMenuItem(fcReferences[i - c], fcMenuItems[i], value1, choices));
				}
			}

			return menuItems;
		}
	}
}
