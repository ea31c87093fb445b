/*
 * SQS settings: input, type and monitoring selectors, the T1, Td1 and Td2 values, and a ramp of
 * its own with a speed and minimum and maximum deceleration times, laid out like a ramp set in the
 * global parameters.
 */
using System;

namespace GARDEZO.Core.Safety.Container.Functions {
    public interface ISQS {
        byte InputSelect { get; set; }

        byte Type { get; set; }

        byte Monitoring { get; set; }

        uint T1 { get; set; }

        ushort Td1 { get; set; }

        ushort Td2 { get; set; }

        uint RampSpeed { get; set; }

        uint RampDecTimeMin { get; set; }

        uint RampDecTimeMax { get; set; }
    }
}
