namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// ModFormatIdModeType
    /// </summary>
    public enum ModFormatIdModeType
    {
        /// <summary>Full Auto</summary>
        FULL_AUTO = 0,
        /// <summary>Semi Auto</summary>
        SEMI_AUTO = 1,
        /// <summary>User Entry</summary>
        USER_ENTRY = 9
    }
}
