using Agilent.TMFramework.InstrumentIO;

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// DemodBitsPackModeType
    /// </summary>
    public enum DemodBitsPackModeType
    {
        /// <summary>Pack Mode off</summary>
        [ScpiName("OFF")]
        PACK_OFF = 0,
        /// <summary>Pack Mode 1</summary>
        [ScpiName("PKM1")]
        PACK_MODE1 = 1,
        // Name callers use for pack mode off.
        DEMOD_BITS_PACK_OFF = PACK_OFF
    }
}
