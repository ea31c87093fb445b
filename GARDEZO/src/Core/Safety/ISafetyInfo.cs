namespace GARDEZO.Core.Safety {
    /// <summary>
    /// Data holds the raw reply bytes that the three flags are read from.
    /// </summary>
    public interface ISafetyInfo {
        /// <summary>
        /// Is Optical Tuning Fork installed.
        /// </summary>
        bool OPTAF { get; }

        /// <summary>
        /// Is Visual Safety Engine.
        /// </summary>
        bool VSE { get; }

        /// <summary>
        /// Is Network interface present.
        /// </summary>
        bool Fieldbus { get; }

        /// <summary>
        /// Raw bytes as received, kept so callers can read fields that have no property.
        /// </summary>
        byte[] Data { get; }
    }
}
