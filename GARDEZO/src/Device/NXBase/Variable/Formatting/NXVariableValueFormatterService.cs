using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Variable.Formatting;

namespace GARDEZO.Device.NXBase.Variable.Formatting
{
    /// <summary>
    /// Formatter service for variable values from string reference.
    /// </summary>
    public class NXVariableValueFormatterService : IVariableValueFormatterService
    {
        private readonly IVariableObject _variableObject;
        private readonly IDataCache<IReference, string> _cache;
        private readonly ILogger _logger;

	    /// <summary>
	    /// Constructor.
	    /// </summary>
	    /// <param name="variableObject">Variable object.</param>
	    /// <param name="dataCacheFactory">Data cache factory.</param>
	    /// <param name="logger">Logger.</param>
	    public NXVariableValueFormatterService(IVariableObject variableObject, IDataCacheFactory dataCacheFactory, ILogger logger)
        {
            _variableObject = variableObject;
            _cache = dataCacheFactory.CreateReferenceCache<string>();
	        _logger = logger;
        }

	    /// <summary>
	    /// Gets formatter for variable value from reference.
	    /// </summary>
	    /// <param name="reference">Reference to formatter.</param>
	    public string GetFormatter(IReference reference)
        {
            // Only non-null strings are cached, so a failed or null lookup is retried on every
            // call.
            var result = _cache.GetValueFromCache(reference);

            if (result != null)
			{
                return result;
			}

            // Reads exactly one value at the reference index; on failure null is returned and
            // nothing is cached.
            if (_variableObject.GetValuesByIndex(reference.Index, out var values, 1, 0, null))
            {
                result = values[0].ValueAsString;
                _cache.AddValueToCache(reference, result);
	        }

            return result;
        }
    }
}
