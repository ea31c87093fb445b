namespace GARDEZO.Communication.ConfiguratorClient.Model.Base
{
    /// <summary>
    /// Header op codes; requests are numbered 10 to 16 and their responses 20 to 26, so each
    /// response is its request plus ten. None, at -1, stands outside that range.
    /// </summary>
    public enum HeaderPacketOpCode
    {
        None = -1,
        AcknowledgementMessage = 0, /**< Header packet indicating an Acknowledgement. */
        ScanRequestMessage = 10, /**< Header packet of a Scan Request. */
        NetworkConfigurationRequestMessage = 11, /**< Header packet of a Network Configuration Request. */
        SetUserSpecificDataRequestMessage = 12, /**< Header packet of a Set User Specific Data Request. */
        RebootRequestMessage = 13, /**< Header packet of a Reboot Request. */
        GetProtocolSettingsRequestMessage = 14, /**< Header packet of a Get Protocol Settings Request. */
        SetProtocolSettingsRequestMessage = 15, /**< Header packet of a Set Protocol Settings Request. */
        FeatureRequestMessage = 16, /**< Header packet of a Feature Request. */
        ScanResponseMessage = 20, /**< Header packet of a Scan Response. */
        NetworkConfigurationResponseMessage = 21, /**< Header packet of a Network Configuration Response. */
        SetUserSpecificDataResponseMessage = 22, /**< Header packet of a Set User Specific Data Response. */
        RebootResponseMessage = 23, /**< Header packet of a Reboot Response. */
        GetProtocolSettingsResponseMessage = 24, /**< Header packet of a Get Protocol Settings Response. */
        SetProtocolSettingsResponseMessage = 25, /**< Header packet of a Set Protocol Settings Response. */
        FeatureResponseMessage = 26, /**< Header packet of a Feature Response. */
    }
}
