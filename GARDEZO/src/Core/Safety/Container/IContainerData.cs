/*
 * Groups the function settings of a configuration container: the global parameters, one settings
 * object for each safety function, and the output configuration. Every member is get-only, so
 * values are changed through the returned objects and never by swapping them out.
 */
using GARDEZO.Core.Safety.Container.Functions;

namespace GARDEZO.Core.Safety.Container {
    /// <summary>
    /// Used to store configuration values.
    /// </summary>
    public interface IContainerData {
        IGlobalParameter Global { get; }
        ISTO Sto { get; }
        ISS1 Ss1 { get; }
        ISS2 Ss2 { get; }
        ISOS Sos { get; }
        ISBC Sbc { get; }
        ISQS Sqs { get; }
        ISSR Ssr { get; }
        ISLS Sls { get; }
        ISDI Sdi { get; }
        ISAR Sar { get; }
        ISSM Ssm { get; }
        ISMS Sms { get; }
        IOutput OutputConfig { get; }
    }
}
