namespace GARDEZO.Device.NXBase.Drive.Firmware
{
    /// <summary>
    /// Items contained in comment of VCN file
    /// </summary>
    public enum VcnCommentItem
    {
        /// <summary>
        /// Meta database version
        /// </summary>
        MDB,

        /// <summary>
        /// Drive target
        /// </summary>
        Target,

        /// <summary>
        /// vector block version
        /// </summary>
        VB,  

        /// <summary>
        /// VCN file type
        /// </summary>
        VCNType,     

        /// <summary>
        /// Type A
        /// </summary>
        VCNTypeA,    

        /// <summary>
        /// VCN file comment version
        /// </summary>
        VCNCommentVersion  
    }
}
