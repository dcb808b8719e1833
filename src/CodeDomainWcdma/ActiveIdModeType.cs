using Agilent.TMFramework.InstrumentIO;

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// ActiveIdModeType
    /// </summary>
    public enum ActiveIdModeType
    {
        /// <summary>Full Auto</summary>
        FULL_AUTO = 0,
        /// <summary>Semi Auto</summary>
        SEMI_AUTO = 1,
        /// <summary>Manual Threshold</summary>
        MANUAL_THRESHOLD  = 2,
        /// <summary>User Entry</summary>
        USER_ENTRY = 9
    }
    /// <summary>
    /// Alternative scramble code type.
    /// </summary>
    public enum AlternativeScrambleCodeType
    {
        /// <summary>Standard</summary>
        [ScpiName("STANdard")]
        STANDARD = 0,
        /// <summary>left</summary>
        [ScpiName("LEFT")]
        LEFT = 1,
        /// <summary>Right</summary>
        [ScpiName("RIGHt")]
        RIGTH = 2
    }
}
