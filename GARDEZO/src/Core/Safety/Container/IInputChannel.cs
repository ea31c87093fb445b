/*
 * Settings of one input channel: an enabled flag, its mode, test-pulse use, and the off-on and
 * on-off filter flags.
 */
namespace GARDEZO.Core.Safety.Container {
    public interface IInputChannel {
        bool Enabled { get; set; }

        InputModeEnum Mode { get; set; }

        bool TestPulseUsed { get; set; }

        bool OffOnFilter { get; set; }

        bool OnOffFilter { get; set; }
    }
}
