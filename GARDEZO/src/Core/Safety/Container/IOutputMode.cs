/*
 * Pairs output channels A and B, each with its own mode.
 */
using System;

namespace GARDEZO.Core.Safety.Container {
    public enum OutputModeEnum {
        /// <summary>
        /// Implicitly 0. Code 2 is the Reserved member.
        /// </summary>
        Single,

        DualEquivalent = 1,

        Reserved = 2,

        UseOutputastestpulseOutputforInputchannel = 3
    }

    public interface IOutputMode {
        IOutputChannel A { get; }

        IOutputChannel B { get; }
    }
}
