namespace GARDEZO.Communication.HMIProtocol.Utils
{
    /// <summary>
    /// Koodeja DLE-parserista
    /// </summary>
    public enum FrameParserCode
    {
        /// <summary>
        /// Frame on vielä kesken.
        /// </summary>
        FrameNotComplete = 0,
        /// <summary>
        /// Frame on valmis, tulokset annetulla framella
        /// </summary>
        FrameComplete,
        /// <summary>
        /// Virhe
        /// </summary>
        FrameError = -1
    }
}
