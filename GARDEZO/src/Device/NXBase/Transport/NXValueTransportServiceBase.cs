/*
 * Base for transport objects that send variable references; it adds conversion to the device's
 * reference form through NXReferenceConverter.
 */
namespace GARDEZO.Device.NXBase.Transport
{
    using Base.Transport;
    using Core.Common.Logger;
    using Core.Transport.HMI;
    using Core.Transport.HMI.Object;
    using System.Collections.Generic;

    public class NXValueTransportServiceBase :  MessageTransportServiceBase
    {
        #region Constructor
        public NXValueTransportServiceBase(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false)
            : base(protocol, logger, isLittleEndian)
        {
        }
        #endregion
        /// <summary>
        /// Converts each entry in place and returns the same list, so the caller's list is changed.
        /// </summary>
        protected IList<short> ConvertReferences(IList<short> references)
        {
            for (int i = 0; i < references.Count; i++)
            {
                references[i] = this.ConvertReference(references[i]);
            }
            return references;
        }

        protected short ConvertReference(short reference)
        {
            return NXReferenceConverter.ConvertReference(reference);
        }
    }
}
