using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// Amplitude Corrections
    /// </summary>
    public enum ApdAmptdCorr
    {
        /// <summary>
        /// Amplitude Correction 1
        /// </summary>
        [ScpiName("CORR1")]
        Corr1 = 1,

        /// <summary>
        /// Amplitude Correction 2
        /// </summary>
        [ScpiName("CORR2")]
        Corr2,

        /// <summary>
        /// Amplitude Correction 3
        /// </summary>
        [ScpiName("CORR3")]
        Corr3,

        /// <summary>
        /// Amplitude Correction 4
        /// </summary>
        [ScpiName("CORR4")]
        Corr4,

        /// <summary>
        /// Amplitude Correction 5
        /// </summary>
        [ScpiName("CORR5")]
        Corr5,

        /// <summary>
        /// Amplitude Correction 6
        /// </summary>
        [ScpiName("CORR6")]
        Corr6,

        /// <summary>
        /// Amplitude Correction 7
        /// </summary>
        [ScpiName("CORR7")]
        Corr7,

        /// <summary>
        /// Amplitude Correction 8
        /// </summary>
        [ScpiName("CORR8")]
        Corr8
    }
}
