using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// marker result view types
    /// </summary>
    public enum MarkerTrace
    {
        /// <summary>Code Domain Power</summary>
        [ScpiName("CDPower")]
        [EnumGuiName(UIUsage.CodeDomainPowerShort, "CodeDomainPowerShort",
                     UIUsage.CodeDomainPowerLong, "CodeDomainPowerLong")]
		CodeDomainPower = 2,

        /// <summary>EVM</summary>
        [ScpiName("EVM")]
        [EnumGuiName(UIUsage.EvmGroup, "Evm")]
		EVM = 5,

        /// <summary>MagError</summary>
        [ScpiName("MERRor")]
        [EnumGuiName(UIUsage.EvmGroup, "MagError")]
		MagError = 6,

        /// <summary>PhaseError</summary>
        [ScpiName("PERRor")]
        [EnumGuiName(UIUsage.EvmGroup, "PhaseError")]
		PhaseError = 7,

        /// <summary>SymbolPower</summary>
        [ScpiName("SPOWer")]
        [EnumGuiName(UIUsage.EvmGroup, "SymbolPower")]
		SymbolPower = 9,

        /// <summary>Chip Power</summary>
        [ScpiName("CPOWer")]
        [EnumGuiName(UIUsage.EvmGroup, "ChipPower")]
		ChipPower = 10,

        /// <summary>Code Domain Error</summary>
        [ScpiName("CDError")]
        [EnumGuiName(UIUsage.CodeDomainPowerShort, "CodeDomainErrorShort",
                     UIUsage.CodeDomainPowerLong, "CodeDomainErrorLong")]
		CodeDomainError = 13,

		/// <summary>I/Q Polar (symbol display)</summary>
        [ScpiName("POLar")]
        [EnumGuiName(UIUsage.EvmGroup, "Polar")]
        Polar = 8,
        // The marker-only trace with no result behind it; it takes the unused value 0.
        FakeMarkerTrace = 0,
	}
}
