/*
 * Runs a wizard held on the drive over DDCP and turns its pages into wizard parameters for the UI.
 * StartWizard asks the drive to start the wizard. On success it downloads the wizard file and
 * picks the translation dictionary that every parameter later uses for its texts.
 * DescribeWizardPage fetches the current page, builds one parameter per page entry and keeps the
 * raw page description in a field. NextWizardScreen, PreviousWizardScreen and the two
 * parameter-value methods read that field, so they need DescribeWizardPage to have run after the
 * last StopWizard, which clears it. Parameters are numbered from 1 and map to positions in the
 * stored description.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.DDCP.Wizard;
using GARDEZO.Core.Common.Info;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Wizard;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.Control;
using GARDEZO.Core.Transport.DDCP.Files;
using GARDEZO.Core.Transport.DDCP.Language;
using GARDEZO.Core.Transport.DDCP.Wizard;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.Device.VLT.Common.Drive.Data;

namespace GARDEZO.Device.VLT.DDCP.Drive.Wizard
{
    public class VLTDDCPWizardService : IWizardService
    {
        private readonly IDDCPWizardService _wizardService;
        private readonly IDDCPFileService _fileService;
        private readonly IDataModelService _dataModelService;
        private readonly ILanguageService _languageService;
        private readonly ILanguageNumberProvider _languageNumberProvider;
        private readonly IReferenceFactory _referenceFactory;
        private readonly ICachedVariableValueService _cachedVariableValueService;
        private readonly ILogger _logger;
        /// <summary>
        /// Byte order used for every four-byte value that is built from wizard numbers.
        /// </summary>
        private readonly bool _isLittleEndian;

        /// <summary>
        /// Holds the latest start or stop response and is overwritten on each call to either
        /// method.
        /// </summary>
        private IStartStopWizardResponse _wizardResponse;
        /// <summary>
        /// Set by DescribeWizardPage and set to null by StopWizard. Screen navigation and the
        /// parameter-value methods read it.
        /// </summary>
        private IDescribeWizardPageResponse _wizardPageDescriptionResponse;

        /// <summary>
        /// Set only when StartWizard succeeds. A failed start leaves any file and dictionary from
        /// an earlier start in place.
        /// </summary>
        private IWizardFile _wizardFile;
        private ITranslationDictionary _wizardDictionary;

        public VLTDDCPWizardService(IDDCPWizardService wizardService,
            IDDCPFileService fileService,
            IDataModelService dataModelService,
            ILanguageService languageService,
            ILanguageNumberProvider languageNumberProvider,
            IReferenceFactory referenceFactory,
            ICachedVariableValueService cachedVariableValueService,
            ILogger logger,
            bool isLittleEndian = true)
        {
            _wizardService = wizardService;
            _fileService = fileService;
            _dataModelService = dataModelService;
            _languageService = languageService;
            _languageNumberProvider = languageNumberProvider;
            _referenceFactory = referenceFactory;
            _cachedVariableValueService = cachedVariableValueService;
            _logger = logger;
            _isLittleEndian = isLittleEndian;
        }

        #region implemented abstract members of IWizardService

        /// <summary>
        /// Makes one round trip to start the wizard. The file download happens only if the drive
        /// accepts the start.
        /// </summary>
        public IWizardStartStopResult StartWizard()
        {
            _wizardResponse = _wizardService.StartWizard();

            if (_wizardResponse.Ok)
            {
                IFileTransferData response = _fileService.GetFileDataTransferFromDrive(FileType.FiletypeWizard);

                _wizardFile = new WizardFile(response.FileData, 0, true);
                // When GetTranslationDictionary returns null because the file has no dictionary
                // for the system language, the file's default dictionary is used instead.
                _wizardDictionary = _wizardFile.GetTranslationDictionary(_languageNumberProvider.GetSystemLanguage()) ??
                                    _wizardFile.DefaultTranslationDictionary;
            }

            // Text and Help are resolved only when the drive sent the matching id; otherwise they
            // stay null. This happens whether or not the start succeeded, so failure messages are
            // translated too.
            return new VLTDDCPWizardStartStopResult(_wizardResponse.Ok)
            {
                TextId = _wizardResponse.TextId,
                Text = _wizardResponse.TextId.HasValue ? _languageService.GetText(_wizardResponse.TextId.Value, false) : null,
                HelpId = _wizardResponse.HelpId,
                Help = _wizardResponse.HelpId.HasValue ? _languageService.GetText(_wizardResponse.HelpId.Value, false) : null,
                ErrorCode = _wizardResponse.ErrorCode
            };
        }

        public IWizardStartStopResult StopWizard()
        {
            _wizardResponse = _wizardService.StopWizard();

            // Clearing the description means the page has to be described again after any later
            // start, before navigation or parameter access.
            _wizardPageDescriptionResponse = null;

            return new VLTDDCPWizardStartStopResult(_wizardResponse.Ok)
            {
                TextId = _wizardResponse.TextId,
                Text = _wizardResponse.TextId.HasValue ? _languageService.GetText(_wizardResponse.TextId.Value, false) : null,
                HelpId = _wizardResponse.HelpId,
                Help = _wizardResponse.HelpId.HasValue ? _languageService.GetText(_wizardResponse.HelpId.Value, false) : null,
                ErrorCode = _wizardResponse.ErrorCode
            };
        }

        /// <summary>
        /// The drive's page description is converted into a result that carries the screen type and
        /// the wizard dictionary, plus either a mini-wizard command response or a list of
        /// parameters.
        /// </summary>
        public IWizardPageDescriptionResult DescribeWizardPage()
        {
            IDescribeWizardPageResponse response = _wizardService.DescribeWizardPage();

            // The raw response is stored before any conversion. Later calls index its parameter
            // list, not the converted one.
            _wizardPageDescriptionResponse = response;

            VLTDDCPWizardPageDescriptionResult result = new VLTDDCPWizardPageDescriptionResult(response.IsRunning,
                response.ScreenType, _wizardDictionary);

            // A mini-wizard page returns early with only its command parameter response, and no
            // parameter list is built for it.
            if (response.IsMiniWizard)
            {
                result.IsMiniWizard = true;
                result.CommandParameterResponse = response.CommandParameterResponse;
                return result;
            }

            // Page-level text and help ids are copied only for overlay screens.
            if (result.ScreenType == ScreenType.Overlay)
            {
                result.TextId = response.TextId;
                result.HelpId = response.HelpId;
            }

            // The list is always created, so a page with no parameters gives an empty list.
            result.Parameters = new List<IWizardParameter>();
            if (response.Parameters != null)
            {
                foreach (IWizardPageParameter p in response.Parameters)
                {
                    IWizardParameter pi = null;
                    // A missing text, help or unit id becomes 0.
                    ushort textId = p.TextId.HasValue ? p.TextId.GetValueOrDefault() : (ushort)0;
                    ushort helpId = p.HelpId.HasValue ? p.HelpId.GetValueOrDefault() : (ushort)0;
                    ushort unitTextId = p.UnitTextId.HasValue ? p.UnitTextId.GetValueOrDefault() : (ushort)0;

                    // A non-drive parameter takes its current value from the page response and
                    // packs it into four bytes in the configured byte order.
                    if (p.IsDriveParameter == false)
                    {
                        VLTStaticVariableValue value =
                            new VLTStaticVariableValue(null, 4, _isLittleEndian,
                                CustomBitConverter.GetBytes(p.Value, _isLittleEndian), 0, 0, null);

                        if (p.IsChoiceListParameter)
                        {
                            List<IConversionPair> choices = new List<IConversionPair>();
                            // Min and max start at 0, so the range always includes zero. For
                            // example, choices 2, 5 and 7 give min 0 and max 7, and choices -3 and
                            // 4 give -3 and 4. An empty choice list gives 0 and 0.
                            int min = 0;
                            int max = 0;

                            foreach (IWizardPageParameterChoice c in p.Choices)
                            {
                                if (c.Value < min)
                                {
                                    min = c.Value;
                                }

                                if (c.Value > max)
                                {
                                    max = c.Value;
                                }

                                // Each choice label is taken from the wizard dictionary by the
                                // choice's text id.
                                choices.Add(new VLTDDCPWizardParameterChoice(_wizardDictionary[c.TextId], c.Value, true));
                            }

                            VLTStaticVariableValue minValue =
                                new VLTStaticVariableValue(null, 4, _isLittleEndian,
                                    CustomBitConverter.GetBytes(min, _isLittleEndian), 0, 0, null);
                            VLTStaticVariableValue maxValue =
                                new VLTStaticVariableValue(null, 4, _isLittleEndian,
                                    CustomBitConverter.GetBytes(max, _isLittleEndian), 0, 0, null);

                            pi = new VLTDDCPWizardVirtualChoicelistParameter(value, minValue, maxValue, textId, helpId,
                                choices, _wizardDictionary);
                        }
                        else
                        {
                            // A missing scale counts as 0. The scale is passed as text to min and
                            // max and, as a number, to the parameter.
                            int scale = p.Scale.HasValue ? p.Scale.GetValueOrDefault() : 0;

                            VLTStaticVariableValue minValue =
                                new VLTStaticVariableValue(null, 4, _isLittleEndian,
                                    CustomBitConverter.GetBytes(p.MinValue.HasValue ? p.MinValue.GetValueOrDefault() : 0,
                                        _isLittleEndian), 0, 0, scale.ToString());
                            VLTStaticVariableValue maxValue =
                                new VLTStaticVariableValue(null, 4, _isLittleEndian,
                                    CustomBitConverter.GetBytes(p.MaxValue.HasValue ? p.MaxValue.GetValueOrDefault() : 0,
                                        _isLittleEndian), 0, 0, scale.ToString());

                            pi = new VLTDDCPWizardVirtualNumericParameter(value, minValue, maxValue, scale, textId,
                                helpId, unitTextId, _wizardDictionary);
                        }
                    }
                    else
                    {
                        if (p.ParameterNumber.HasValue)
                        {
                            // A drive parameter is looked up in the data model by its parameter
                            // number. Any cached value for that reference is removed from the
                            // cache before the lookup.
                            IReference reference =
                                _referenceFactory.CreateDdcpReference(p.ParameterNumber.Value, 0, 0, 0, false);
                            _cachedVariableValueService.RemoveVariableValueFromCache(reference);
                            IList<IMenuItem> menuItems = _dataModelService.GetMenuItems(new List<IReference>
                                {reference});
                            if (menuItems.Count > 0)
                            {
                                // Each filter is passed only when its flag is set; otherwise null
                                // is passed.
                                byte[] choiceListFilter = p.HasChoicelistFilter ? p.ChoiceListFilter : null;
                                byte[] arrayFilter = p.HasArrayFilter ? p.ArrayFilter : null;

                                pi = new VLTDDCPWizardDriveParameter(menuItems[0], p.HasChoicelistFilter,
                                    p.HasArrayFilter, p.IsArrayParameter, choiceListFilter, arrayFilter,
                                    p.HasTextOverride,
                                    textId, helpId, _wizardDictionary);
                            }
                        }
                    }

                    // If a drive parameter has no number or no menu item is found, pi stays null
                    // and null is still added. This keeps each list position matching its entry in
                    // the stored response, which the one-based parameter methods rely on.
                    result.Parameters.Add(pi);
                }
            }

            return result;
        }

        /// <summary>
        /// Sends the given key bits to the drive. By default this is the OK key.
        /// </summary>
        public KeyPressStatus ChangeWizardScreen(Keys keysPressed = Keys.OkKeyboardBit)
        {
            return _wizardService.GotoNextWizardScreen(keysPressed);
        }

        public KeyPressStatus NextWizardScreen()
        {
            // On an overlay screen the request is rejected here without contacting the drive.
            // Otherwise it is sent to the drive as a Down key press.
            if (_wizardPageDescriptionResponse.ScreenType != ScreenType.Overlay)
            {
                return ChangeWizardScreen(Keys.DownKeyboardBit);
            }

            return KeyPressStatus.Rejected;
        }

        public KeyPressStatus PreviousWizardScreen()
        {
            // This mirrors NextWizardScreen but sends an Up key press.
            if (_wizardPageDescriptionResponse.ScreenType != ScreenType.Overlay)
            {
                return ChangeWizardScreen(Keys.UpKeyboardBit);
            }

            return KeyPressStatus.Rejected;
        }

        public GARDEZO.Core.Drive.Wizard.IWizardParameterValue ChangeWizardParameterValue(int value, byte wizardParameterNumber = 1,
            ushort? activeIndex = default)
        {
            // This only rejects numbers above the number of parameters on the described page, so 0
            // is still sent to the drive.
            if ((_wizardPageDescriptionResponse.Parameters == null) ||
                (_wizardPageDescriptionResponse.Parameters.Count < wizardParameterNumber))
            {
                return new VLTDDCPWizardParameterValue(false, null);
            }

            GARDEZO.Core.Transport.DDCP.Wizard.IWizardParameterValue response =
                _wizardService.ChangeWizardParameterValue(wizardParameterNumber, value, activeIndex);

            // Success means the drive reported NoError. The returned value is passed on in every
            // case.
            return new VLTDDCPWizardParameterValue(response.ErrorCode == ParameterError.NoError, response.Value);
        }

        public GARDEZO.Core.Drive.Wizard.IWizardParameterValue ReadWizardParameterValue(byte wizardParameterNumber = 1,
            ushort? activeIndex = default)
        {
            if ((_wizardPageDescriptionResponse.Parameters == null) ||
                (_wizardPageDescriptionResponse.Parameters.Count < wizardParameterNumber))
            {
                return new VLTDDCPWizardParameterValue(false, null);
            }

            // An array parameter is read from the data model instead of through the wizard
            // protocol. This needs both a parameter number and an active index; without either,
            // the call fails here.
            if (_wizardPageDescriptionResponse.Parameters[wizardParameterNumber - 1].IsArrayParameter)
            {
                if (!_wizardPageDescriptionResponse.Parameters[wizardParameterNumber - 1].ParameterNumber.HasValue ||
                    !activeIndex.HasValue)
                {
                    return new VLTDDCPWizardParameterValue(false, null);
                }

                IReference reference =
                    _referenceFactory.CreateDdcpReference(
                        _wizardPageDescriptionResponse.Parameters[wizardParameterNumber - 1].ParameterNumber.Value, 0, 0,
                        0, false);
                _cachedVariableValueService.RemoveVariableValueFromCache(reference);
                IList<IMenuItem> menuItems = _dataModelService.GetMenuItems(new List<IReference> {reference});

                // The menu item's value is treated as a collection of values. The element at the
                // active index is taken, and its double value is cast to int, which truncates
                // toward zero, so 12.7 becomes 12.
                return new VLTDDCPWizardParameterValue(true,
                    (int) ((GARDEZO.Core.Platform.Data.Collection.ICollection<IVariableValue>) menuItems[0].Value)[activeIndex.Value].ValueAsDouble);
            }
            else
            {
                // A non-array parameter is read from the drive. Success means the drive reported
                // NoError.
                GARDEZO.Core.Transport.DDCP.Wizard.IWizardParameterValue response = _wizardService.ReadWizardParameterValue(wizardParameterNumber, activeIndex);

                return new VLTDDCPWizardParameterValue(response.ErrorCode == ParameterError.NoError, response.Value);
            }
        }

        #endregion
    }
}
