/*
 * Pairs input channels A and B, each with its own mode.
 */
using System;

namespace GARDEZO.Core.Safety.Container {
    public enum InputModeEnum {
        /// <summary>
        /// Implicitly 0. No member has the value 2.
        /// </summary>
        Single,
        DualEquivalent = 1,
        DualAntivalent = 3
    }

    public interface IInputMode {
        IInputChannel A { get; }

        IInputChannel B { get; }
    }
}
