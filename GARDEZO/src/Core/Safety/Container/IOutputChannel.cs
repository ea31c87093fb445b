/*
 * Settings of one output channel: an enabled flag, its mode, test-pulse use and a stuck-at-high
 * detection time, where codes 0 to 3 stand for 10, 50, 100 and 200 ms.
 */
namespace GARDEZO.Core.Safety.Container {
    public enum StuckAtHighDetectionTimeEnum {
        Ms10 = 0,

        Ms50 = 1,

        Ms100 = 2,

        Ms200 = 3
    }


    public interface IOutputChannel {
        bool Enabled { get; set; }

        OutputModeEnum Mode { get; set; }

        bool UseOutputWithTestPulses { get; set; }

        StuckAtHighDetectionTimeEnum StuckAtHighDetectionTime { get; set; }
    }
}
