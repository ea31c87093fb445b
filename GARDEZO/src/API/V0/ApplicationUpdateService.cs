using GARDEZO.API.Common.Mapping;
using GARDEZO.Core.Drive.Application;
using ServiceReturnValue = GARDEZO.Core.Common.Return.IServiceReturn;
using GARDEZO.Core.Platform.IO.Compression;

namespace GARDEZO.API.V0
{
    /// <summary>
    /// Service offered for an external party to update the application.
    /// </summary>
    /// <seealso cref="GARDEZO.API.Common.Mapping.MappableBase{GARDEZO.Core.Drive.Application.IApplicationUpdateService}" />
    public class ApplicationUpdateService : MappableBase<IApplicationUpdateService>
    {
        /// <summary>
        /// Forwards every call to the wrapped core update service.
        /// </summary>
        public ApplicationUpdateService(IApplicationUpdateService original) : base(original) { }

        /// <summary>
        /// Executes the specified archive.
        /// </summary>
        /// <param name="archive">The archive.</param>
        /// <returns></returns>
        public ServiceReturnValue Execute(IArchive archive)
            => OriginalObject.Execute(archive);
    }
}
