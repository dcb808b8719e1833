using Agilent.TMFramework.InstrumentIO;

namespace BriroDor.Measurements.CodeDomainWcdma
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
        Long = DEMOD_RESTARTING,
        Quick = DEMOD_POSTPROCESS_ONLY
    }
}
