namespace GARDEZO.Communication.ConfiguratorClient.Model.Base
{
    /// <summary>
    /// Trailer op codes, grouped by tens: addressing at 10 to 12, identity and status at 20 to 25,
    /// condition at 30, settings and versions at 40 to 44. LastPacket, at 0, ends a sequence.
    /// </summary>
    public enum TrailerPacketOpCode
    {
        LastPacket = 0, /**< Trailer packet indicating the last packet. */
        PhysicalAddressPacket = 10, /**< Trailer packet containing Physical Address information. */
        NetworkConfigurationPacket = 11, /**< Trailer packet containing Network Configuration information. */
        NetworkResponseRequestPacket = 12, /**< Trailer packet containing Network response request option information. */
        BrandIdPacket = 20, /**< Trailer packet containing Brand ID. */
        UserSpecificDataPacket = 21, /**< Trailer packet containing User specific data. */
        SerialNumberPacket = 22, /**< Trailer packet containing Serial Number. */
        DriveSerialNumberPacket = 23, /**< Trailer packet containing Drive Serial Number. */
        SoftwareIdPacket = 24, /**< Trailer packet containing Software ID. */
        DriveStatusPacket = 25, /**< Trailer packet containing Drive Status. */
        ConditionCodePacket = 30, /**< Trailer packet containing Condition Code. */
        ProtocolSettingsPacket = 40, /**< Trailer packet containing Protocol Settings. */
        ProtocolVersionPacket = 41, /**< Trailer packet containing Protocol Version. */
        CardFeaturePacket = 42, /**< Trailer packet containing Card Feature. */
        SoftwareVersionPacket = 43, /**< Trailer packet containing Software Version. */
        NetworkIpmodeConfPacket = 44, /**< Trailer packet containing Network IP Mode Configuration. */
    }
}
