/*
 * Wraps an identification structure and exposes its CC_id as BoardType and its WelvoviaCode as
 * BoardName to this assembly, reading the structure on every access.
 */
namespace GARDEZO.Device.NXBase.Drive.Data.Option
{
    using global::System;
    using Core.Common.Identification;

    public class NXOptionBoard
    {
        private readonly IIdentificationStructure _structure;

        public NXOptionBoard(IIdentificationStructure structure)
        {
            _structure = structure;
        }

        internal UInt16 BoardType => _structure.CC_id;
        internal String BoardName => _structure.WelvoviaCode;
    }
}
