namespace GARDEZO.Core.Common.Identification
{
  /*
  The devices are classified according to the ModBus classification as follows: 
   
  Device type:
  0x0000 Unknown
  0x0001 NXP
  0x0002 NXL
  0x0003 NXS
  0x0004 V10
  0x0005 V20
  0x0006 V100
  0x0007 VLT
  */

  public enum DeviceType
  {
    /// <summary>
    /// Values follow the device type list above. DeviceType on IIdentificationStructure is a raw
    /// ushort, so it has to be cast to compare with these.
    /// </summary>
    Unknown	      = 0x0000,
    NXP           = 0x0001,
    NXL           = 0x0002,
    NXS           = 0x0003,
    V10           = 0x0004,
    V20           = 0x0005,
    V100          = 0x0006,
    VLT           = 0x0007
  }

  /// <summary>
  /// CheckSum example from its own description: skip the first two bytes, add the rest, keep the
  /// low 8 bits and xor with 0xFF. A sum of 0x1234 keeps 0x34, which gives 0xCB. When
  /// PropertiesType is 1, only that field is meaningful.
  /// </summary>
  public interface IIdentificationStructure
  {
    #region PROPERTIES

    /// <summary>
    /// Specifies the properties struct type.
    /// NOTE!
    /// In case there is a major failure (eg. invalid firmware) partitions etc.
    /// struct type has value 1 and the rest are not available.
    /// </summary>
    ushort PropertiesType     { get; set; }
    
    /// <summary>
    /// Refers to the drive type.
    /// This identification structure manages different types of devices (drives)
    /// The devices are classified according to the ModBus classification as follows: 
    /// </summary>
    ushort DeviceType         { get; set; }
    
    /// <summary>
    /// Device's serial number
    /// </summary>
    string SerialNumber       { get; set; }
    
    /// <summary>
    /// Device's testing date.
    /// </summary>
    string TestDate           { get; set; }
    
    /// <summary>
    /// Refers to the firmware that the device is running.
    /// </summary>
    string WelvoviaCode          { get; set; }

    /// <summary>
    /// Refers to the boot code partition id.
    /// </summary>
    ushort CC_id              { get; set; }
    
    /// <summary>
    /// Refers to the system program partition id.
    /// </summary>
    ushort VB_id              { get; set; }
    
    /// <summary>
    /// Refers to the application partition id.
    /// </summary>
    ushort VS_id              { get; set; }
    
    /// <summary>
    /// Refers to the system program version rev.
    /// </summary>
    byte VB_rev               { get; set; }
    
    /// <summary>
    /// Refers to the fw variables version.
    /// </summary>
    byte VS_rev               { get; set; }
    
    /// <summary>
    /// Refers to properties lenght.
    /// NOTE! In the current Info1 structure this value is 76. Because the
    /// properties struct doesn't contain any extra data.
    /// </summary>
    ushort ExtraDataRev       { get; set; }

    /// <summary>
    /// Checksum of the identification structure.
    /// Checksum algorithm = 8 bit checksum.
    /// // Generated with algorithm 8 bit checksum;
    /// // Which adds together all the bytes but first two,
    /// // takes the 8 last bits of it and
    /// // checks it to 0xFF and xor:s it with 0xFF.
    /// // -> That's the checksum.
    /// </summary>
    ushort CheckSum           { get; set; }
    
    /// <summary>
    /// Refers to the extra data.
    /// NOTE! In the identification structure Info1, the extra data isn't implemented.
    /// </summary>
    byte[] ExtraData          { get; set; }

    #endregion
  }
}
