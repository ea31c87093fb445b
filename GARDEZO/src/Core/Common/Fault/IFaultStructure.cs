/*
 * One fault record: byte code, class, type and counter with a text, plus time, data-event and date
 * parts exposed as get-only sub-objects. The special data type, device number and codes are
 * settable. The fault subcode, module, submodule and Vse properties are read-only through this
 * interface.
 */
namespace GARDEZO.Core.Common.Fault
{
    public interface IFaultStructure
    {
        #region PROPERTIES
        byte Fcode { get; set; }

        byte Fclass { get; set; }

        byte Ftype { get; set; }

        byte Fcounter { get; set; }

        string FaultText { get; set; }
        
        IFaultStructureTime Time { get; }

        IFaultStructureDataEvent FaultDataEvent { get; }

        IFaultStructureDate FaultDate { get; }

        ushort SpecialDataType { get; set; }

        byte DeviceNumber { get; set; }

        ushort SpecialCode { get; set; }

        ushort Subcode { get; set; }

        byte FaultSubcode { get;  }

        byte Module { get;  }

        byte Submodule { get;  }

        bool VseSystemFault { get;  }

        bool VseSafetyFunctionFault { get;  }

        byte VseErroNumber { get;  }

        byte VseErrorSource { get;  }

        string VseErrorSourceTxt { get;  }

        string VseSafetyFunction { get; }
        #endregion
    }
}
