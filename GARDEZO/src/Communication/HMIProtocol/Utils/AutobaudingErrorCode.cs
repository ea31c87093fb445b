/*
 * Autobauding results, with implicit values 0 to 3, so a default value reads as
 * AUTOBAUDING_FAILED.
 */
namespace GARDEZO.Communication.HMIProtocol.Utils
{
    /// <summary>
    /// Autobaudauksen tulokset.
    /// </summary>
    public enum AutobaudingErrorCode
    {
        AUTOBAUDING_FAILED,
        AUTOBAUDING_NOT_SUPPORTED,
        AUTOBAUDING_SUCCESFUL,
        AUTOBAUDING_TIMEOUT
    }
}
