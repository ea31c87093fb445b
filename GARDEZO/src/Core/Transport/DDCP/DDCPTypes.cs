namespace GARDEZO.Core.Transport.DDCP {
    /// <summary>
    /// Parameter data type codes. The comments give the size on the wire; the string types have
    /// variable length.
    /// </summary>
    public enum DataType {
        Undefined = 0x00,
        Boolean   = 0x01,       // 1 byte
        Integer8  = 0x02,       // 1 bytes  
        Integer16 = 0x03,       // 2 bytes 
        Integer32 = 0x04,       // 4 bytes 
        Unsigned8 = 0x05,       // 1 bytes  
        Unsigned16 = 0x06,      // 2 bytes 
        Unsigned32 = 0x07,      // 4 bytes 
        Floatingpoint = 0x08,   // 4 bytes 
        VisibleString = 0x09,   // Inifinite Length 
        ByteString = 0x0A,      // Inifinite Length 
        Timeofday = 0x0C,       // 3 bytes 
        TimeDifference = 0x0D,  // 4 bytes 
        NormValueN2 = 0x21,     // 2 bytes 
        NormValueN4 = 0x22,     // 4 bytes 
        BitSequence = 0x23, 
        Date = 0x32,            // 3 bytes 
        TimeofdayWithoutDate = 0x34, 
        TimeDifferenceWithDateIndication = 0x35, 
        TimeDifferenceWithoutDateIndication = 0x36, 
        Byte = 0x41, 
        Word = 0x42, 
        DoubleWord = 0x43, 
        Error = 0x44 
    };


    /// <summary>
    /// Access codes 4 and 5 apply only when a panel password is set.
    /// </summary>
    public enum ParameterAccess {
        AtNoAccess = 0,
        /// <summary>Read Only Parameters</summary>
        AtReadOnly = 1,
        /// <summary>Read and Write Parameters</summary>
        AtReadwrite = 2,
        AtHidden = 3,
        PasswordSettingLcpReadOnly = 4,
        PasswordSettingLcpNoAccess = 5
    }

    /// <summary>
    /// Panel access levels, from 0 to 3.
    /// </summary>
    public enum LcpAccess {
        NoAccess = 0x00,
        Readable = 0x01,
        ReadAndWriteable = 0x02,
        WriteableWithLock = 0x03
    }

    /// <summary>
    /// Values 0-7 are menus, 10-14 are parameters, 22-30 are special menus, and 100 is an error.
    /// </summary>
    public enum EntryType {
        /// <summary>
        /// Menu containing menus
        /// </summary>
        MenuContainingMenus = 0,

        /// <summary>
        /// Menu containing My personal menu
        /// </summary>
        MenuMyPersonalMenu = 1,

        /// <summary>
        /// Menu containing parameters or alarm logs
        /// </summary>
        MenuContainingParameters = 2,

        /// <summary>
        /// Menu contains graph
        /// </summary>
        MenuContainsGraph = 3,

        /// <summary>
        /// Menu contains computed parameters
        /// </summary>
        MenuContainsComputedParameters = 5,

        /// <summary>
        /// Contains all loggings
        /// </summary>
        MenuContainsLoggings = 6,

        /// <summary>
        /// Contains most special menus, such as 10 last changed parameter list, or changes since factory reset
        /// </summary>
        MenuContainsSpecialSubMenus = 7,

        /// <summary>
        /// Choicelist parameter
        /// </summary>
        ChoicelistParameter = 10,

        /// <summary>
        /// Continuous parameter
        /// </summary>
        ContinuousParameter = 11,

        /// <summary>
        /// Continuous array
        /// </summary>
        ContinuousArrayParameter = 12,

        /// <summary>
        /// Choicelist Array
        /// </summary>
        ChoicelistArrayParameter = 13,

        /// <summary>
        ///  Unknown Parameter
        /// </summary>
        UnknownParameter = 14,

        /// <summary>
        /// 10 Last changeded parameters list
        /// </summary>
        MenuLast10Changes = 22,

        /// <summary>
        /// Parameters changed since Factory reset
        /// </summary>
        MenuChangesSinceFactoryReset = 23,

        /// <summary>
        /// Special menu codes; they follow the same numbering as the codes above.
        /// </summary>
        MenuInputAssignments = 24,

        MenuLoggings = 25,

        MenuDynamicParameters = 28,

        MenuWizard = 29,

        MenuLoadProfile = 30,

        /// <summary>
        /// In case of an error.
        /// </summary>
        Error = 100
    }

    /// <summary>
    /// Only Decimal is explicit; the rest count up from 1 in order, so inserting a member shifts
    /// them.
    /// </summary>
    public enum DisplayFormat {
        Decimal = 0,
        Binary,
        Hex,
        Set,
        D,
        Dhm,
        Dhms,
        Dhmw,
        Hm,
        Hms,
        Hmsms
    }

    /// <summary>
    /// Members without a value count up from 2; FiletypeSplashscreen is set to 0x12 and WlcpUpdate
    /// follows at 0x13.
    /// </summary>
    public enum FileType : byte {
        FiletypeNone = 0,
        FiletypeDictionary = 1,
        FiletypeDirectory = 2,
        FiletypePudata,
        FiletypeParamdll,
        FiletypeApplet,
        FiletypeRingbuffer,
        FiletypeParamdllLzma,
        FiletypeAlarmlog,
        FiletypeCsiv,
        FiletypeAk2File,
        FiletypeCorrelatedHistogram,
        FiletypeSensorless,
        FiletypeObjectConnect,
        FiletypeGenibusClass10Toc,
        FiletypeWizard,
        FiletypePicture,
        FiletypeSplashscreen = 0x12,
        FiletypeWlcpUpdate = 0x13
    }
}
