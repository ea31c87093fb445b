/*
 * Declares the global settings shared by the safety functions: the in-use flags, the acknowledge
 * and reset selectors, a zero speed, and two ramp sets, each with a speed and minimum and maximum
 * acceleration and deceleration times.
 */
namespace GARDEZO.Core.Safety.Container.Functions {
    public interface IGlobalParameter {
        /// <summary>
        /// SfInUse and AcknowledgeMode have only getters, so callers change their flags through the
        /// returned objects.
        /// </summary>
        IInUse SfInUse { get; }

        byte AcknowledgeInputSelect { get; set; }

        byte AcknowledgeDrive { get; set; }

        IAcknowledgeMode AcknowledgeMode { get; }

        byte ResetInputSelect { get; set; }

        byte ResetDrive { get; set; }

        ushort ZeroSpeed { get; set; }

        uint Ramp1Speed { get; set; }

        uint Ramp1AccTimeMin { get; set; }

        uint Ramp1AccTimeMax { get; set; }

        uint Ramp1DecTimeMin { get; set; }

        uint Ramp1DecTimeMax { get; set; }

        uint Ramp2Speed { get; set; }

        uint Ramp2AccTimeMin { get; set; }

        uint Ramp2AccTimeMax { get; set; }

        uint Ramp2DecTimeMin { get; set; }

        uint Ramp2DecTimeMax { get; set; }
    }
}
