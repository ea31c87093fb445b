/*
 * DLE framing characters; each value matches the ASCII control code of the same name, e.g. STX
 * 0x02.
 */
namespace GARDEZO.Communication.HMIProtocol.Utils
{
    /// <summary>
    /// Enumeroinnit kirjainten DLE-koodeille
    /// </summary>
    public enum SpecificCharacter
    {
        DLE=0x10,			
        ACK=0x06,             
        NAK=0x15,               
        ETB=0x17,         
        ETX=0x03,        
        STX=0x02            
    }
}
