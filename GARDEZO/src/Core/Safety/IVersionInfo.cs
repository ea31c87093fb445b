/*
 * Board version info: the VSE firmware version and a Data byte array.
 */
using System;

namespace GARDEZO.Core.Safety {
    public interface IVersionInfo {
        Version VseFwVersion { get; }

        byte[] Data { get; }
    }
}
