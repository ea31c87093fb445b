namespace GARDEZO.Core.Common.Communication
{
  /// <summary>
  /// All timing and size limits of a protocol session, read-only to consumers.
  /// </summary>
  public interface IProtocolSettings
  {
    /// <summary>
    /// Yhteyden muodostuksen timeout
    /// </summary>
    uint ConnectingTimeout { get; }  
    /// <summary>
    /// Timeout yhdestä paketista. Eli kuinka kauan vastausta
    /// odotetaan kun on lähetetty viesti.
    /// </summary>
    uint MessageTimeout { get; }      
    /// <summary>
    /// Jos ei saada vastausta, niin uudellenlähetys timeoutti
    /// </summary>
    uint ResendTimeout { get; }       
    /// <summary>
    /// Uudelleenlähetyksien lukumäärä
    /// </summary>
    byte ResendCount { get; }
    /// <summary>
    /// Idle wait, kept as a plain uint like the other timing values.
    /// </summary>
    uint IdleDelay { get; }           
    /// <summary>
    /// missä vaiheessa ajo vuoroja pyöritetään
    /// </summary>
    uint TimerTick { get; }         
    /// <summary>
    /// suurin viesti, jakoa ei ole.
    /// </summary>
    uint MaxMessageDataSize { get; }  
    /// <summary>
    /// Suurin seuraava "jako"
    /// </summary>
    uint MaxBlockDataSize { get; }    
    /// <summary>
    /// Nx:in buffereiden rajalla pakettikoko
    /// </summary>
    uint MaxBlockDataSizForNx { get;  }
  }
}
