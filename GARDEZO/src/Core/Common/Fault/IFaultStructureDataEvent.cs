namespace GARDEZO.Core.Common.Fault
{
    /// <summary>
    /// Simple struct for datastructures faultDataEvent.
    /// Implementation of datastructures:
    /// Firmware boot code >= V3.60; Application >= V0108 1.52;
    /// </summary>
    public interface IFaultStructureDataEvent
    {
        #region PROPERTIES
        short FreqOut { get; set; }

        byte FreqFormat { get; set; }

        ushort MotorCurrent { get; set; }

        byte CurrentFormat { get; set; }

        ushort MotorVoltage { get; set; }

        short MotorPower { get; set; }

        short MotorTorque { get; set; }

        ushort MCStatus { get; set; }

        /// <summary>
        /// These flags are read-only, unlike MCStatus above, so they cannot be assigned directly.
        /// </summary>
        bool Ready { get;  }

        bool Run { get;  }

        bool Direction { get;  }

        bool Fault { get;  }

        bool Warning { get;  }

        bool AtReference { get;  }

        bool ZeroSpeed { get;  }

        /// <summary>
        /// DC Bus voltage [V]
        /// </summary>        
        ushort DCVoltage { get; set; }

        /// <summary>
        /// Unit temperature [degC]
        /// </summary>        
        short UnitTemperature { get; set; }
        #endregion
    }
}
