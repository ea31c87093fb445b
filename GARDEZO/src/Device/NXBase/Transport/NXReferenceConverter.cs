/*
 * Maps references between a signed form and a device form marked by bit 15.
 */
namespace GARDEZO.Device.NXBase.Transport
{
    using System;

    public static class NXReferenceConverter
    {
        public static short ConvertReference(short reference)
        {
            // A positive reference gets bit 15 set, so 5 becomes 0x8005; zero or a negative value
            // returns its absolute value.
            if (reference>0)
            {
                return (short)((reference) | 0x8000);
            }

            return Math.Abs(reference);


        }

        public static short ConvertReference(uint reference)
        {
            if ((reference & 0x8000) >> 15 == 1)
                return (short)(reference & 0x7FFF);
            return (short)((reference) * ulong.MaxValue);
        }
    }
}
