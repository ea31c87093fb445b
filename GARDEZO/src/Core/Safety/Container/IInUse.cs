/*
 * Holds one settable flag for each of the twelve safety functions, marking which are in use.
 * IGlobalParameter exposes it as SfInUse.
 */
namespace GARDEZO.Core.Safety.Container {
    public interface IInUse {
        bool STO { get; set; }

        bool SS1 { get; set; }

        bool SS2 { get; set; }

        bool SQS { get; set; }

        bool SOS { get; set; }

        bool SBC { get; set; }

        bool SLS { get; set; }

        bool SSR { get; set; }

        bool SMS { get; set; }

        bool SSM { get; set; }

        bool SAR { get; set; }

        bool SDI { get; set; }
    }
}
