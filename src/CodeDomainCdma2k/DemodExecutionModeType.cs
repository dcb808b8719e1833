namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// DemodExecutionModeType
    /// </summary>
    public enum DemodExecutionModeType
    {
        /// <summary>restart demod</summary>
        DEMOD_RESTARTING = 0,
        /// <summary>post process only</summary>
        DEMOD_POSTPROCESS_ONLY = 1,
        EXEC_FULL = DEMOD_RESTARTING,
        EXEC_POSTPROCESS = DEMOD_POSTPROCESS_ONLY
    }
}
