namespace GARDEZO.Core.Safety.Container {
    /// <summary>
    /// Board-wide parameters. The array properties hold one entry per input or output pair, each
    /// with its A and B channel.
    /// </summary>
    public interface IConfigurationParameter {
        /// <summary>
        /// Raw byte codes; the meaning of each value is set by the board.
        /// </summary>
        byte OperatingPlcInSystem { get; set; }

        /// <summary>
        /// Raw byte code for the server type, interpreted by the board.
        /// </summary>
        byte ServerType { get; set; }

        /// <summary>
        /// Which type of safety telegram is in use? (300/301)
        /// </summary>
        ushort UsedSafetyTelegram { get; set; }

        /// <summary>
        /// F-Parameter
        /// </summary>
        IFParameter FPar { get; }

        /// <summary>
        /// encoder parameter
        /// </summary>
        IEncoderParameter EncPar { get; }

        /// <summary>
        /// estimated speed parameter
        /// </summary>
        IEstimatedSpeedParameter EsPar { get; }

        /// <summary>
        /// One entry per input pair; its length sets how many pairs are configured.
        /// </summary>
        IInputMode[] InputMode { get; }

        /// <summary>
        /// Off-to-on filter times, indexed the same as InputMode.
        /// </summary>
        IUWAB[] InputDebFilterTimeOffOn { get; }

        /// <summary>
        /// On-to-off filter times, indexed the same as InputMode.
        /// </summary>
        IUWAB[] InputDebFilterTimeOnOff { get; }

        /// <summary>
        /// Discrepancy times, one per input pair, numbered 1 to 4.
        /// </summary>
        ushort InputDiscrepancyTime1 { get; set; }

        ushort InputDiscrepancyTime2 { get; set; }

        ushort InputDiscrepancyTime3 { get; set; }

        ushort InputDiscrepancyTime4 { get; set; }

        /// <summary>
        /// One entry per output pair, with A and B channels.
        /// </summary>
        IOutputMode[] OutputMode { get; }

        /// <summary>
        /// Test pulse width for channels A and B.
        /// </summary>
        IUBAB TestOutputTestPulseWidth { get; }

        /// <summary>
        /// Test pulse period for channels A and B.
        /// </summary>
        IUWAB TestOutputTestPulsePeriod { get; }
    }
}
