/*
 * Numbers loader errors from 1000 upward.
 */
namespace GARDEZO.Core.Transport.SLoad
{
    public enum Error
    {
        /// <summary>
        /// Each later member counts up by one from LoadingFirmware 1000, so MultitargetUnknown is
        /// 1014. Inserting a member shifts all that follow.
        /// </summary>
        LoadingFirmware = 1000,     
        LoadingLoader,              
        OpeningComPort,             
        TargetResetFail,            
        TargetSyncFail,             
        InvalidFilename,            
        TargetTimeout,              
        PoolEraseFail,              
        BaudrateFail,               
        TargetInRunState,
        TargetFlashWrite,
        LoadingAborted,
        TargetFlashDelay,
        MultitargetDetect,
        MultitargetUnknown
    }
}
