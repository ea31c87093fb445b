/*
 * Adapts a menu element into a DDCP menu item. Menu index and visibility come from the element.
 * Text and help text come from an optional text response, or else from the element. Everything
 * else uses the base item's attribute-driven behaviour with the element's reference.
 */
using IMenuElement = GARDEZO.Core.Drive.Data.IMenuElement;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Core.Transport.DDCP.Language;
using GARDEZO.Core.Variable;

namespace GARDEZO.Device.VLT.DDCP.Drive.Data
{     
    public class VLTDDCPMenuItemWithElement : VLTDDCPMenuItem
    {
        private readonly IMenuElement _element;
        /// <summary>
        /// Held here rather than passed to the base, so only the Text and HelpText overrides below
        /// use it.
        /// </summary>
        private readonly IParameterTextResponse _parameterText;

        public VLTDDCPMenuItemWithElement(IMenuElement element, IStaticParameterAttributes staticParameterAttributes, IDynamicParameterAttributes dynamicParameterAttributes, ICachedVariableValueService cachedVariableValueService, ILanguageService languageService, IDDCPDataModelService dataModelService, IParameterTextResponse parameterText = null, bool isLittleEndian = true) : base(element.Reference, staticParameterAttributes, dynamicParameterAttributes, cachedVariableValueService, languageService, dataModelService, isLittleEndian)
        {
            _element = element;
            _parameterText = parameterText;
        }

        public override string MenuIndex
        {
            get { return _element.MenuIndex; }
        }
        public override bool IsVisible
        {
            // Visibility is the element's own, so the base access checks and force flag do not
            // apply.
            get { return _element.IsVisible; }
        }

        public override string Text
        {
            get
            {
                if (_parameterText != null)
                {
                    return _parameterText.Text;
                }
                return _element.Text;
            }
        }

        public override string HelpText
        {
            get
            {
                if (_parameterText != null)
                {
                    return _parameterText.HelpText;
                }
                return _element.HelpText;
            }
        }
    }
}
