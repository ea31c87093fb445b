namespace GARDEZO.Core.Safety.Container {
    /// <summary>
    /// Per function, sets whether releasing the request needs an explicit acknowledge before the
    /// drive may run again.
    /// </summary>
    public interface IAcknowledgeMode {

        /// <summary>
        /// Either raisin edge.
        /// </summary>
        bool Start { get; set; }

        /// <summary>
        /// Is value canged from true to false then acknowledgement is needed. (DIN 4?)
        /// </summary>
        bool STO { get; set; }

        /// <summary>
        /// Is value canged from true to false then acknowledgement is needed. (DIN 4?)
        /// </summary>
        bool SS1 { get; set; }

        /// <summary>
        /// Is value canged from true to false then acknowledgement is needed. (DIN 4?)
        /// </summary>
        bool SS2 { get; set; }

        /// <summary>
        /// Is value canged from true to false then acknowledgement is needed. (DIN 4?)
        /// </summary>
        bool SQS { get; set; }

        /// <summary>
        /// Is value canged from true to false then acknowledgement is needed. (DIN 4?)
        /// </summary>
        bool SLS { get; set; }

        /// <summary>
        /// Is value canged from true to false then acknowledgement is needed. (DIN 4?)
        /// </summary>
        bool SSR { get; set; }
        
        /// <summary>
        /// Is value canged from true to false then acknowledgement is needed. (DIN 4?)
        /// </summary>
        bool SMS { get; set; }
        
        /// <summary>
        /// Is value canged from true to false then acknowledgement is needed. (DIN 4?)
        /// </summary>
        bool SSM { get; set; }

        /// <summary>
        /// Is value canged from true to false then acknowledgement is needed. (DIN 4?)
        /// </summary>
        bool SAR { get; set; }

        /// <summary>
        /// Is value canged from true to false then acknowledgement is needed. (DIN 4?)
        /// </summary>
        bool SDI { get; set; }
    }
}
