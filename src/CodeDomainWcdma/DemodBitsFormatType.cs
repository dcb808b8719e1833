using Agilent.TMFramework.InstrumentIO;

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// DemodBitsFormatType
    /// </summary>
    public enum DemodBitsFormatType
    {
        /// <summary>Hex Format</summary>
        [ScpiName("HEX")]
        HEX_FORMAT = 0,
        /// <summary>Binary Format</summary>
        [ScpiName("BINary")]
        BINARY_FORMAT = 1
    }
}
