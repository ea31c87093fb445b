/*
 * Supplies language numbers. The device language is read as a short from a cached variable at a
 * reference built once in the constructor, the system language comes from the injected provider,
 * and Refresh evicts that cached entry so the next device read fetches it anew.
 */
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Info;
using GARDEZO.Core.Variable;

namespace GARDEZO.Device.V100.Drive
{
    public class V100LanguageNumberProvider : IDeviceLanguageNumberProvider, ILanguageNumberProvider
    {
        private readonly IReference _languageVariableIndex;
        private readonly ILanguageNumberProvider _userLanguageNumberProvider;
        private readonly ICachedVariableValueService _variableValueService;
        private readonly IReferenceFactory _referenceFactory;

        public V100LanguageNumberProvider(
            ILanguageNumberProvider userLanguageNumberProvider,
            ICachedVariableValueService variableValueService,
            IReferenceFactory referenceFactory)
        {
            _userLanguageNumberProvider = userLanguageNumberProvider;
            _variableValueService = variableValueService;
            _referenceFactory = referenceFactory;
            // Built once so that GetDeviceLanguage and Refresh address the same cache entry.
            _languageVariableIndex = _referenceFactory.CreateHmiMtrReference(170, 80, 1);
        }

        public short GetDeviceLanguage()
        {
            return (short)_variableValueService.GetCachedVariableValue(_languageVariableIndex, 0, null).Value
                           .UnformattedValue;
        }

        public short GetSystemLanguage()
        {
            // Without an injected provider, 0 is returned instead of throwing.
            if (_userLanguageNumberProvider == null) return 0;
            return _userLanguageNumberProvider.GetSystemLanguage();
        }

        public void Refresh()
        {
            // This only evicts the entry; nothing is read until GetDeviceLanguage is next called.
            _variableValueService.RemoveVariableValueFromCache(_languageVariableIndex);
        }
    }
}
