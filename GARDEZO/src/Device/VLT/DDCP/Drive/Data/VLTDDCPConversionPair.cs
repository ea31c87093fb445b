/*
 * Wraps a DDCP choice as a conversion pair whose value is the choice number and whose name is
 * resolved on each read: from the fixed language-parameter table when the pair is flagged and the
 * number is listed, else the number itself when TextId is 0, else the text from the language
 * service.
 */
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Core.Transport.DDCP.Language;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.Device.VLT.Common.Drive.Data;

namespace GARDEZO.Device.VLT.DDCP.Drive.Data
{
    public class VLTDDCPConversionPair : IConversionPair
    {
        private readonly IChoice _choice;
        private readonly bool _isVisible;
        private readonly ILanguageService _languageService;
        private readonly bool _isLanguageParameter;

        public VLTDDCPConversionPair(IChoice choice, ILanguageService languageService, bool isVisible = true, bool isLanguageParameter = false)
        {
            _choice = choice;
            _isVisible = isVisible;
            _languageService = languageService;
            _isLanguageParameter = isLanguageParameter;
        }

        public string Name
        {
            get
            {
                // Only flagged pairs use the static table, keyed by choice number. A flagged
                // number missing from the table falls through to the normal lookup below.
                if (_isLanguageParameter && VLTLanguageParameterTexts.Texts.ContainsKey(_choice.Number))
                {
                    return VLTLanguageParameterTexts.Texts[_choice.Number];
                }
                // For example, choice 5 with TextId 0 is named "5". Any other TextId is passed to
                // the language service.
                return _choice.TextId == 0 ? _choice.Number.ToString() : _languageService.GetText(_choice.TextId, false);
            }
        }

        public int Value => _choice.Number;

        public bool IsVisible => _isVisible;
    }
}
