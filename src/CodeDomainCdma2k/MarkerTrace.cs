using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// marker result view types
    /// </summary>
    public enum MarkerTrace
    {
        /// <summary>Code Domain Power</summary>
        [ScpiName("CDPower")]
        CodeDomainPower = 2,
        /// <summary>EVM</summary>
        [ScpiName("EVM")]
        EVM = 5,
        /// <summary>MagError</summary>
        [ScpiName("MERRor")]
        MagError = 6,
        /// <summary>PhaseError</summary>
        [ScpiName("PERRor")]
        PhaseError = 7,
        /// <summary>SymbolPower</summary>
        [ScpiName("SPOWer")]
        SymbolPower = 9,
        /// <summary>Chip Power</summary>
        [ScpiName("CPOWer")]
        ChipPower = 10,
        /// <summary>Code Domain Error</summary>
        [ScpiName("CDError")]
        CodeDomainError = 12,
        /// <summary>I/Q Polar (symbol display)</summary>
        [ScpiName("POLar")]
        Polar = 8
    }
}
