using GARDEZO.API.Common.Mapping;
using GARDEZO.Core.Datalogger;

namespace GARDEZO.API.V0
{
    /// <summary>
    /// Mapping for the IDataloggerServiceFactory.
    /// </summary>
    public class DataloggerServiceFactory : MappableBase<IDataloggerServiceFactory>
    {
        /// <summary>
        /// Forwards creation to the core datalogger factory; this wrapper adds no state.
        /// </summary>
        public DataloggerServiceFactory(IDataloggerServiceFactory original) : base(original)
        { }

        /// <summary>
        /// Creates a dataloggerService by <see cref="DataloggerType"/>.
        /// </summary>
        /// <param name="dataloggerType"></param>
        /// <returns></returns>
        public IDataloggerService Create(DataloggerType dataloggerType)
            => OriginalObject.Create(dataloggerType);
    }
}
