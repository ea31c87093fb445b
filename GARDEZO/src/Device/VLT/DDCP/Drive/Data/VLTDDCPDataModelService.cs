/*
 * Builds the drive's menu tree and parameter items over the DDCP transport by combining a cached
 * data model, a cached variable-value service, a language service and a reference factory. Root
 * and submenu requests go through one private GetRootMenu. It either lists a menu's stored
 * children or, for loggings, the personal menu, the last 10 changes and the changes since factory
 * reset, turns parameter numbers read at run time into references and hands them to GetMenuItems.
 * Both GetMenuItems overloads fetch static attributes first, because they fill in each reference's
 * data type and last array index, and only then fetch dynamic attributes. Both return a list
 * aligned one-to-one with their input, with null where an entry is a menu, is filtered out or is
 * too large. Restore lists with per-parameter flags, restore start/stop and password requests are
 * also handled here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Common.Utils.List;
using GARDEZO.Communication.DDCP.DataModel;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Data.Collection;
using GARDEZO.Core.Platform.IO.Compression;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Core.Transport.DDCP.Language;
using GARDEZO.Core.Variable;
using GARDEZO.Device.VLT.Common.Drive.Data;
using IMenuElement = GARDEZO.Core.Drive.Data.IMenuElement;

namespace GARDEZO.Device.VLT.DDCP.Drive.Data
{
    /// <summary>
    /// Holds no state but the injected services and the byte order, so every menu or attribute list
    /// is built fresh from the cached services on each call.
    /// </summary>
    public class VLTDDCPDataModelService : IDataModelService
    {
        private readonly IDDCPSyncProtocol _protocol;
        private readonly ICachedDDCPDataModelService _dataModelService;
        private readonly ILanguageService _languageService;
        private readonly ICachedVariableValueService _variableValueService;
        private readonly IReferenceFactory _referenceFactory;
        private readonly ILogger _logger;
        /// <summary>
        /// Used only to decode a string parameter's maximum limit from its dynamic attributes on
        /// drives older than DDCP 1.0.
        /// </summary>
        private readonly bool _isLittleEndian;

        public VLTDDCPDataModelService(
            IDDCPSyncProtocol protocol,
            ICachedDDCPDataModelService dataModelService,
            ICachedVariableValueService variableValueService,
            ILanguageService languageService,
            IReferenceFactory referenceFactory,
            ILogger logger,
            bool isLittleEndian = true)
        {
            _protocol = protocol;
            _dataModelService = dataModelService;
            _languageService = languageService;
            _variableValueService = variableValueService;
            _referenceFactory = referenceFactory;
            _logger = logger;
            _isLittleEndian = isLittleEndian;
        }

        public string GetDataTypeName(ushort dataType)
        {
            // A value with no named enum member is not rejected; ToString returns its number as
            // text.
            return ((FcDataType)dataType).ToString();
        }

        public IList<IMenuElement> GetRootMenu(MenuType menuType = MenuType.Main, IArchive supportArchive = null, Progress progress = null)
        {
            // Main starts at menu number 0 and Quick at 10000. Any other menu type yields null
            // rather than an exception, and the archive and progress arguments are not used.
            switch (menuType)
            {
                case MenuType.Main:
                    return GetRootMenu(_referenceFactory.CreateDdcpReference(0, 0, 0, 0));
                case MenuType.Quick:
                    return GetRootMenu(_referenceFactory.CreateDdcpReference(10000, 0, 0, 0));
                default:
                    return null;
            }
        }

        public IList<IMenuElement> GetRootMenu(IReference reference)
        {
            // EntryType.Error matches none of the special cases, so this always lists the
            // reference's stored menu children.
            return GetRootMenu(reference, EntryType.Error);
        }

        public IList<IMenuElement> GetMenu(IMenuElement reference)
        {
            // Elements of any other type carry no entry type, so they fall back to Error and get
            // the plain child listing.
            var element = reference as VLTDDCPMenuElement;
            return GetRootMenu(
                reference.Reference,
                element?.EntryType ?? EntryType.Error);
        }

        /// <summary>
        /// Throws ArgumentException unless the reference reports IFcReference as its type. The
        /// entry type picks how the list is built: the four special menus collect parameter numbers
        /// at run time, and when a value read fails they jump to the default branch and list the
        /// reference's stored children instead.
        /// </summary>
        private IList<IMenuElement> GetRootMenu(IReference reference, EntryType type)
        {
            if (reference.ReferenceType != typeof(IFcReference))
            {
                throw new ArgumentException("Invalid reference type used!", nameof(reference));
            }

            switch (type)
            {
                case EntryType.MenuLoggings:
                    // Each of the five values read here is itself a parameter number to show in
                    // the loggings menu.
                    var loggingValues = _variableValueService.GetVariableValues(
                        new List<IReference>
                        {
                            _referenceFactory.CreateDdcpReference(20, 0, 0, 0),
                            _referenceFactory.CreateDdcpReference(21, 0, 0, 0),
                            _referenceFactory.CreateDdcpReference(22, 0, 0, 0),
                            _referenceFactory.CreateDdcpReference(23, 0, 0, 0),
                            _referenceFactory.CreateDdcpReference(24, 0, 0, 0),
                        }
                    );

                    if (!loggingValues.Ok)
                    {
                        goto default;
                    }

                    var loggingRefs = new List<IReference>();
                    foreach (var loggingValue in loggingValues.Value)
                    {
                        // Null and zero values are skipped as empty slots; a value of 1601.0
                        // becomes a reference to parameter 1601.
                        if (loggingValue != null
                            && loggingValue.ValueAsDouble != 0)
                        {
                            loggingRefs.Add(_referenceFactory.CreateDdcpReference((ushort)loggingValue.ValueAsDouble, 0, 0, 0, true));
                        }
                    }
                    // Only the loggings list forces its items visible.
                    return GetItemsAsElements(loggingRefs, true);
                case EntryType.MenuMyPersonalMenu:
                    // A single array parameter whose elements each hold a parameter number, with
                    // zero marking an empty entry.
                    var personalMenuValues = _variableValueService.GetVariableValue(_referenceFactory.CreateDdcpReference(25, 0, 0, 0, true));
                    if (!personalMenuValues.Ok)
                    {
                        goto default;
                    }
                    var personalMenuRefs = new List<IReference>();
                    for (int i = 0; i < personalMenuValues.Value.Count; i++)
                    {
                        if (personalMenuValues.Value[i] != null
                            && personalMenuValues.Value[i].ValueAsDouble != 0)
                        {
                            personalMenuRefs.Add(_referenceFactory.CreateDdcpReference((ushort)personalMenuValues.Value[i].ValueAsDouble, 0, 0, 0, true));
                        }
                    }
                    return GetItemsAsElements(personalMenuRefs);
                case EntryType.MenuLast10Changes:
                    // Comes from the data model service rather than a value read, so there is no
                    // fallback branch; zero entries are skipped.
                    var last10ChangesParamNums = _dataModelService.GetLast10Changes();
                    var last10ChangesRefs = new List<IReference>();
                    for (int i = 0; i < last10ChangesParamNums.Count; i++)
                    {
                        if (last10ChangesParamNums[i] != 0)
                        {
                            last10ChangesRefs.Add(_referenceFactory.CreateDdcpReference(last10ChangesParamNums[i], 0, 0, 0, true));
                        }
                    }
                    return GetItemsAsElements(last10ChangesRefs);
                case EntryType.MenuChangesSinceFactoryReset:
                    // Same shape as the personal menu: an array whose non-zero elements are
                    // parameter numbers.
                    var changesSinceFactoryResetValues = _variableValueService.GetVariableValue(_referenceFactory.CreateDdcpReference(1593, 0, 0, 0, true));
                    if (!changesSinceFactoryResetValues.Ok)
                    {
                        goto default;
                    }
                    var changesSinceFactoryResetRefs = new List<IReference>();
                    for (int i = 0; i < changesSinceFactoryResetValues.Value.Count; i++)
                    {
                        if (changesSinceFactoryResetValues.Value[i] != null
                            && changesSinceFactoryResetValues.Value[i].ValueAsDouble != 0)
                        {
                            changesSinceFactoryResetRefs.Add(_referenceFactory.CreateDdcpReference((ushort)changesSinceFactoryResetValues.Value[i].ValueAsDouble, 0, 0, 0, true));
                        }
                    }
                    return GetItemsAsElements(changesSinceFactoryResetRefs);
                default:
                    // Wraps every stored child, menu or parameter alike, without reading any
                    // parameter values.
                    IList<GARDEZO.Core.Transport.DDCP.DataModel.IMenuElement> menuElements = _dataModelService.GetMenuChildren(reference.ParameterOrMenuNumber);
                    List<IMenuElement> vltElements = new List<IMenuElement>();

                    foreach (var element in menuElements)
                    {
                        vltElements.Add(new VLTDDCPMenuElement(element, _languageService, _referenceFactory));
                    }

                    return vltElements;
            }

        }

        /// <summary>
        /// Drops the null slots that GetMenuItems leaves for unknown or oversized parameters, so
        /// the result can be shorter than the input and loses positional alignment.
        /// </summary>
        private IList<IMenuElement> GetItemsAsElements(IList<IReference> references, bool forceVisible = false)
        {
            var items = GetMenuItems(references, forceVisible);
            var list = new List<IMenuElement>();

            foreach (var i in items)
            {
                if (i != null)
                {
                    list.Add(i);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns positions whose static attributes report more array elements than indexLimit;
        /// null attributes are never listed. staticAttribs is read at the same index as references,
        /// so it must be at least as long. With limit 255, an ArrayLength of 300 is listed and 255
        /// is not.
        /// </summary>
        private IList<int> GetIndexesOfReferencesContainingTooManyIndicies(IList<IParameterReference> references, IList<IStaticParameterAttributes> staticAttribs, int indexLimit)
        {
            List<int> toReturn = new List<int>();
            for (int i = 0; i < references.Count; i++)
            {
                IParameterReference reference = references[i];
                if (staticAttribs[i] != null)
                {
                    if (staticAttribs[i].ArrayLength > indexLimit)
                    {
                        toReturn.Add(i);
                        _logger.WarningWithFormat("Reference {0} contained more than 50 indicies skipping...", reference.ParameterOrMenuNumber);
                    }
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Accepts a mix of menus and parameters and returns a list of the same length, with null
        /// at each menu and at each parameter whose array is longer than 255. The caller's elements
        /// are changed: each kept element's reference receives the last index worked out here.
        /// </summary>
        public IList<IMenuItem> GetMenuItems(IList<IMenuElement> references)
        {
            List<IMenuElement> menuItems = new List<IMenuElement>();

            foreach (IMenuElement item in references)
            {
                if (!item.IsMenu)
                {
                    menuItems.Add(item);
                }
            }

            // Fresh ParameterReference copies are made so GetStaticAttributes can set Type and
            // LastParameterIndex on them; the caller's references are only updated in the final
            // loop.
            List<IParameterReference> paramRefs = new List<IParameterReference>();
            foreach (IMenuElement item in menuItems)
            {
                if (!item.IsMenu)
                {
                    paramRefs.Add(
                       new ParameterReference(item.Reference.ParameterOrMenuNumber, item.Reference.ParameterIndex,
                           item.Reference.ParameterSetup, 0) {LastParameterIndex = item.Reference.LastParameterIndex});
                }
            }


            // Must run before the dynamic request: it sets Type, which the version check below
            // reads, and widens LastParameterIndex for arrays.
            IList<IStaticParameterAttributes> staticParameterAttributes = GetStaticAttributes(ref paramRefs);
            IList<int> unusableIndexlist = GetIndexesOfReferencesContainingTooManyIndicies(paramRefs, staticParameterAttributes, 255);
            // listToGet is built with Remove on the unusable positions and is what the dynamic
            // request receives. The result is wrapped with Add on those same positions, and the
            // final loop reads it with the counter it uses for staticParameterAttributes.
            var listToGet = new DefaultValueList<IParameterReference>(paramRefs, unusableIndexlist, DefaultValueOperation.Remove);
            var dynamicAttribs = new DefaultValueList<IDynamicParameterAttributes>(_dataModelService.GetDynamicParameterAttributes(listToGet), unusableIndexlist, DefaultValueOperation.Add);

            //Dynamic parameters only respond to last parameter index -1, because that is the array length
            if (_protocol.GetDdcpVersion() < new Version(1, 0))
            {
                // On drives older than DDCP 1.0, a string parameter whose last index equals its
                // maximum limit minus one is reset to 0. For example, a max limit of 20 with last
                // index 19 becomes last index 0. The limit is decoded from the first 4 bytes of
                // ParameterMaxLimit in the configured byte order.
                for (int i = 0; i < listToGet.Count; i++)
                {
                    if (FcTypeConverter.IsStringType(listToGet[i].Type))
                    {
                        int maxLimit = Convert.ToInt32(FcTypeConverter.GetValue(dynamicAttribs[i].ParameterMaxLimit, 0, 4, _isLittleEndian));
                        if (listToGet[i].LastParameterIndex == maxLimit - 1)
                        {
                            listToGet[i].LastParameterIndex = 0;
                        }
                    }
                }
            }

            // Built after the version adjustment, so the last indexes copied back below include
            // it.
            var varReferences = new DefaultValueList<IReference>(CreateVariableReferences(listToGet), unusableIndexlist, DefaultValueOperation.Add);
            List<IMenuItem> toReturn = new List<IMenuItem>();

            int menuElementsNotSkippedCount = 0;
            // menuElementsNotSkippedCount advances for every non-menu entry, kept or not, so it
            // stays aligned with menuItems, which excludes only menus.
            for (int i = 0; i < references.Count; i++)
            {
                if (references[i].IsMenu)
                {
                    toReturn.Add(null);
                }
                else
                {
                    if (!unusableIndexlist.Contains(menuElementsNotSkippedCount))
                    {
                        // Writes the computed last index back into the caller's element before it
                        // is wrapped.
                        menuItems[menuElementsNotSkippedCount].Reference.LastParameterIndex = varReferences[menuElementsNotSkippedCount].LastParameterIndex;
                        toReturn.Add(new VLTDDCPMenuItemWithElement(menuItems[menuElementsNotSkippedCount], staticParameterAttributes[menuElementsNotSkippedCount], dynamicAttribs[menuElementsNotSkippedCount],
                            _variableValueService, _languageService, _dataModelService, GetTextIfDynamicParamer(menuItems[menuElementsNotSkippedCount].Reference), true));
                    }
                    else
                    {
                        toReturn.Add(null);
                    }
                    menuElementsNotSkippedCount++;
                }
            }

            return toReturn;
        }

        public IList<IMenuItem> GetMenuItems(IList<IReference> references)
        {
            return GetMenuItems(references, false);
        }

        /// <summary>
        /// Filters parameters by their text-id lookup: only references whose id response has no
        /// error go on to the attribute requests, and the rest come back as null. ids is read at
        /// the same index as references, so it needs one entry per reference.
        /// </summary>
        private IList<IMenuItem> GetMenuItems(IList<IReference> references, bool forceVisible)
        {
            List<ushort> paramNums = new List<ushort>();
            foreach (var reference in references)
            {
                paramNums.Add(reference.ParameterOrMenuNumber);
            }

            IList<IParameterTextIdResponse> ids = _dataModelService.GetParameterTextIds(paramNums);
            List<IParameterReference> paramRefs = new List<IParameterReference>();

            for (int i = 0; i < references.Count; i++)
            {
                IReference reference = references[i];

                if (ids[i].ErrorCode == ParameterError.NoError)
                {
                    paramRefs.Add(
                        new ParameterReference(reference.ParameterOrMenuNumber, reference.ParameterIndex,
                            reference.ParameterSetup, 0) { LastParameterIndex = reference.LastParameterIndex });
                }
            }

            // The text-id request has already been sent by this point. An empty input returns an
            // empty list without any attribute requests.
            if (references.Count == 0)
            {
                return new List<IMenuItem>(references.Count);
            }

            IList<IStaticParameterAttributes> staticParameterAttributes = GetStaticAttributes(ref paramRefs);
            IList<int> unusableIndexlist = GetIndexesOfReferencesContainingTooManyIndicies(paramRefs, staticParameterAttributes, 255);
            var listToGet = new DefaultValueList<IParameterReference>(paramRefs, unusableIndexlist, DefaultValueOperation.Remove);
            var dynamicAttribs = new DefaultValueList<IDynamicParameterAttributes>(_dataModelService.GetDynamicParameterAttributes(listToGet), unusableIndexlist, DefaultValueOperation.Add);

            //Dynamic parameters only respond to last parameter index -1, because that is the array length
            if (_protocol.GetDdcpVersion() < new Version(1, 0))
            {
                for (int i = 0; i < listToGet.Count; i++)
                {
                    if (FcTypeConverter.IsStringType(listToGet[i].Type))
                    {
                        int maxLimit = Convert.ToInt32(FcTypeConverter.GetValue(dynamicAttribs[i].ParameterMaxLimit, 0, 4, _isLittleEndian));
                        if (listToGet[i].LastParameterIndex == maxLimit - 1)
                        {
                            listToGet[i].LastParameterIndex = 0;
                        }
                    }
                }
            }

            List<IMenuItem> toReturn = new List<IMenuItem>();
            int paramsNotSkipped = 0;
            // paramsNotSkipped counts references with a valid text id, matching positions in
            // paramRefs and the attribute lists. For example, with text-id errors at input
            // positions 1 and 3 of five, input 4 maps to paramRefs[2].
            for (int i = 0; i < ids.Count; i++)
            {
                if (ids[i].ErrorCode != ParameterError.NoError)
                {                    
                    toReturn.Add(null);
                }
                else
                {
                    if (!unusableIndexlist.Contains(paramsNotSkipped))
                    {
                        // Copies the last index into the caller's reference object, so the caller
                        // sees the array range that was used.
                        references[i].LastParameterIndex = paramRefs[paramsNotSkipped].LastParameterIndex;
                        toReturn.Add(new VLTDDCPMenuItem(references[i], staticParameterAttributes[paramsNotSkipped], dynamicAttribs[paramsNotSkipped],
                                    _variableValueService, _languageService, _dataModelService, true, ids[i], GetTextIfDynamicParamer(references[i]), forceVisible));
                    }
                    else
                    {
                        toReturn.Add(null);
                    }
                    paramsNotSkipped++;
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Only numbers whose integer division by 100 is 19, that is 1900 to 1999, get their text
        /// looked up; 1905 is looked up and 190 is not. A failed lookup also returns null.
        /// </summary>
        private IParameterTextResponse GetTextIfDynamicParamer(IReference reference)
        {
            if (reference.ParameterOrMenuNumber / 100 == 19)
            {
                var responses = _dataModelService.GetParameterTexts(new List<ushort>() { reference.ParameterOrMenuNumber });
                if (responses[0].ErrorCode == ParameterError.NoError)
                {
                    return responses[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps order and count, carrying number, index, setup and last index across one-to-one.
        /// </summary>
        private IList<IReference> CreateVariableReferences(IList<IParameterReference> parameterReferences)
        {
            IList<IReference> references = new List<IReference>();
            foreach (var reference in parameterReferences)
            {
                references.Add(
                    _referenceFactory.CreateDdcpReference(reference.ParameterOrMenuNumber, reference.ParameterIndex, reference.ParameterSetup, reference.LastParameterIndex));
            }
            return references;
        }

        /// <summary>
        /// Updates each reference in place from the cached static attributes. Type comes from the
        /// attribute data type. A reference with no last index on an array parameter gets the
        /// array's final index, so ArrayLength 10 gives LastParameterIndex 9. references must be at
        /// least as long as the returned attribute list.
        /// </summary>
        private IList<IStaticParameterAttributes> GetStaticAttributes(ref List<IParameterReference> references)
        {
            IList<IStaticParameterAttributes> staticAttributes = _dataModelService.GetStaticParameterAttributesFromCache(references);
            for (int i = 0; i < staticAttributes.Count; i++)
            {
                references[i].Type = (byte)staticAttributes[i].DataType;
                //Search for last index
                if (references[i].LastParameterIndex == 0
                    && staticAttributes[i].ArrayLength > 1)
                {
                    references[i].LastParameterIndex = (byte)(staticAttributes[i].ArrayLength - 1);
                }
            }
            return staticAttributes;
        }

        /// <summary>
        /// VLT drives expose no variable lists through this service; every call throws
        /// NotSupportedException.
        /// </summary>
        public IEnumerable<IVariable> GetVariables(VariableType type, IArchive supportArchive = null)
        {
            throw new NotSupportedException("Not supported by VLT!");
        }

        /// <summary>
        /// Combines three restore lists (all parameters, power-size-independent ones and
        /// safety-option ones) with static attributes for the full list. A parameter in both
        /// sublists with Commonsetup gets PowerSizeIndependent, SafetyOption and
        /// CommonToAllSetupsExceptFactory. The result keeps the order of the full list.
        /// </summary>
        public IList<IRestoreReference> GetParameterRestoreList()
        {
            ILcpRestoreList restore = _dataModelService.GetLcpRestoreList(LcpRestoreListType.All);
            List<IParameterReference> allowerTransitionsRefs = new List<IParameterReference>();
            foreach (var paramNum in restore.ParameterNumbers)
            {
                // Attributes are requested with index and setup 0, one per parameter number, so
                // responses line up with restore.ParameterNumbers.
                allowerTransitionsRefs.Add(new ParameterReference(paramNum, 0, 0, 0));
            }

            IList<IStaticParameterAttributes> attribsResponse = _dataModelService.GetStaticParameterAttributesFromCache(allowerTransitionsRefs);

            List<ushort> psIndependentParams = new List<ushort>(_dataModelService.GetLcpRestoreList(LcpRestoreListType.OnlyPowerSizeIndependent).ParameterNumbers);
            List<ushort> safetyParams = new List<ushort>(_dataModelService.GetLcpRestoreList(LcpRestoreListType.OnlyMCB15XSafety).ParameterNumbers);

            List<IRestoreReference> transitionsReferenceList = new List<IRestoreReference>();
            int counter = 0;
            foreach (var paramNum in restore.ParameterNumbers)
            {
                RestoreParameterFlag flag = RestoreParameterFlag.None;
                if (psIndependentParams.Contains(paramNum))
                {
                    flag |= RestoreParameterFlag.PowerSizeIndependent;
                }
                if (safetyParams.Contains(paramNum))
                {
                    flag |= RestoreParameterFlag.SafetyOption;
                }
                // counter pairs each parameter number with its attribute response; on an attribute
                // error the setup flags are left out and the other flags still apply.
                if (attribsResponse[counter].Error == ParameterError.NoError)
                {
                    if (attribsResponse[counter].NumberOfSetups == SetupType.Commonsetup)
                    {
                        flag |= RestoreParameterFlag.CommonToAllSetupsExceptFactory;
                    }
                    else if (attribsResponse[counter].NumberOfSetups == SetupType.Commonsetupfact)
                    {
                        flag |= RestoreParameterFlag.CommonToAllSetups;
                    }
                }
                counter++;
                transitionsReferenceList.Add(new VLTRestoreReference(paramNum, flag));
            }

            return transitionsReferenceList;
        }

        public void StartStopParameterRestore(bool start)
        {
            // The flag is passed straight through to the LCP copy start/stop.
            _dataModelService.StartStopLcpCopy(start);
        }

        public bool SetPassword(string password)
        {
            // The password must parse as an unsigned 32-bit integer. Text that does not, including
            // negative numbers, returns false without calling the data model service.
            if (uint.TryParse(password, out var convertedPassword))
            {
                return _dataModelService.SetPassword(convertedPassword);
            }

            return false;
        }
    }
}
