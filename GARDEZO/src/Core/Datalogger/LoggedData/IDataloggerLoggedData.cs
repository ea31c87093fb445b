using GARDEZO.Core.Datalogger.Metadata;

namespace GARDEZO.Core.Datalogger.LoggedData
{
    /// <summary>
    /// <para>Holds Datalogger Logdata with relevant informations.</para>
    /// </summary>
    public interface IDataloggerLoggedData
    {
        /// <summary>
        /// Datalogger Settings.
        /// </summary>
        IDataloggerSettings Settings { get; }

        /// <summary>
        /// Data of loggged data.
        /// </summary>
        IDataloggerSignalLoggedData Data { get; }

        /// <summary>
        /// Metadata for the configured logged datalogger signals.
        /// </summary>
        IDataloggerMetaData MetaData { get; }
    }
}
