/*
 * Adapts a transport-level menu element to the drive-data menu interface and fetches its display
 * strings from the language service on each read. The reference is built once from the element's
 * id with index, setup and last index 0. Entry type and menu kind pass straight through from the
 * wrapped element.
 */
using System;
using GARDEZO.Core.Common;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Core.Transport.DDCP.Language;
using IMenuElement = GARDEZO.Core.Drive.Data.IMenuElement;

namespace GARDEZO.Device.VLT.DDCP.Drive.Data
{
    public class VLTDDCPMenuElement : IMenuElement
    {
        private readonly GARDEZO.Core.Transport.DDCP.DataModel.IMenuElement _menuElement;
        private readonly ILanguageService _languageService;
        private readonly IReferenceFactory _referenceFactory;

        public VLTDDCPMenuElement(
            GARDEZO.Core.Transport.DDCP.DataModel.IMenuElement menuElement,
            ILanguageService languageService,
            IReferenceFactory referenceFactory)
        {
            _menuElement = menuElement;
            _languageService = languageService;
            _referenceFactory = referenceFactory;
            Reference = _referenceFactory.CreateDdcpReference(_menuElement.Id, 0, 0, 0);
        }

        public IReference Reference { get; private set; }

        public EntryType EntryType
        {
            get { return _menuElement.Type; }
        }

        public bool IsMenu
        {
            get { return _menuElement.IsMenuType; }
        }

        /// <summary>
        /// Menus show their localized menu text, and parameters show the id padded to three digits:
        /// 5 gives "005", 42 gives "042" and 123 gives "123".
        /// </summary>
        public string MenuIndex
        {
            get
            {
                if (IsMenu)
                {
                    return _languageService.GetText(_menuElement.MenuTextId, false);
                }
                else
                {
                    if (_menuElement.Id < 10)
                    {
                        return string.Format("00{0}", _menuElement.Id);
                    }
                    else if (_menuElement.Id >= 100)
                    {
                        return _menuElement.Id.ToString();
                    }
                    return string.Format("0{0}", _menuElement.Id);
                }
            }
        }

        public bool IsVisible
        {
            // Always true, so visibility filtering for menu children does not happen at this
            // level.
            get { return true; }
        }

        public string Text
        {
            get { return _languageService.GetText(_menuElement.TextId, false); }
        }

        public string HelpText
        {
            get { return _languageService.GetText(_menuElement.HelpTextId, false); }
        }
    }
}
