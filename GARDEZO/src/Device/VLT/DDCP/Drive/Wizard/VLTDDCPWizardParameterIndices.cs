/*
 * Turns a byte array into per-index visibility flags, one bit per index, with the least
 * significant bit first.
 */
using System;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Device.VLT.DDCP.Drive.Wizard
{
    public class VLTDDCPWizardParameterIndices : IParameterIndices
    {
        private readonly byte[] _indiceVisibility;
        private readonly bool _isLittleEndian;

        public VLTDDCPWizardParameterIndices(byte[] data, bool isLittleEndian = true)
        {
            _indiceVisibility = data;
            _isLittleEndian = isLittleEndian;
        }

        public byte ErrorCode { get => 255; }

        public bool GetIsVisible(ushort arrayIndex = 0)
        {
            // Index n lives in byte n / 8 at bit n % 8; e.g. index 10 reads bit 2 of byte 1. An
            // index past the end of the data counts as hidden.
            int index = (int)Math.Floor(arrayIndex / 8f);
            if(index >= _indiceVisibility.Length)
            {
                return false;
            }
            return ((_indiceVisibility[index] >> (arrayIndex % 8)) & 0x01) == 0x01;
        }

        public byte NumberOfArrayIndices { get => (byte)(_indiceVisibility.Length * 8); }
    }
}
