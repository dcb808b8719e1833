/*
 * Names the keys under which measurement results are stored or looked up: scalar summary figures,
 * per-branch power values, and trace, vector or hex-string data. MeasReadFetchResults is a const,
 * so its literal is copied into callers at compile time. The other keys are static readonly fields
 * that are read at run time, so only they can change without rebuilding referencing assemblies.
 */
namespace BriroDor.Measurements.Cdp1xEvdo
{
    [System.ComponentModel.DesignerCategory("")]
    public class RLNameStringResults
    {
        public const string MeasReadFetchResults = "MEAS/READ/FETC Results";
        /// <summary>
        /// Symbol-level modulation quality keys; each value equals its identifier.
        /// </summary>
        public static readonly string SresSymbolEvmRms            = "SresSymbolEvmRms";
        public static readonly string SresSymbolEvmPeak           = "SresSymbolEvmPeak";
        public static readonly string SresSymbolMagError          = "SresSymbolMagError";
        public static readonly string SresSymbolPhaseError        = "SresSymbolPhaseError";
        /// <summary>
        /// Power summary keys, followed by the active-channel count and the time offset at the end
        /// of the group.
        /// </summary>
        public static readonly string SresTotalPowerByChip        = "SresTotalPowerByChip";
        public static readonly string SresTotalSlotPowerByChip    = "SresTotalSlotPowerByChip";
        public static readonly string SresAvgChannelPower         = "SresAvgChannelPower";
        public static readonly string SresTotalPowerByCdp         = "SresTotalPowerByCdp";
        public static readonly string SresTotalActivePower        = "SresTotalActivePower";
        public static readonly string SresPilotPower              = "SresPilotPower";
        public static readonly string SresMaxActivePower          = "SresMaxActivePower";
        public static readonly string SresAvgActivePower          = "SresAvgActivePower";
        public static readonly string SresMaxInactivePower        = "SresMaxInactivePower";
        public static readonly string SresAvgInactivePower        = "SresAvgInactivePower";
        public static readonly string SresNumOfActiveChannel      = "SresNumOfActiveChannel";
        public static readonly string SresPSchPower               = "SresPSchPower";
        public static readonly string SresSSchPower               = "SresSSchPower";
        public static readonly string SresTimeOffset              = "SresTimeOffset";

        public static readonly string SresIChanAvgActivePower     = "SresIChanAvgActivePower";
        public static readonly string SresIChanMaxInactivePower   = "SresIChanMaxInactivePower";
        public static readonly string SresQChanAvgActivePower     = "SresQChanAvgActivePower";
        public static readonly string SresQChanMaxInactivePower   = "SresQChanMaxInactivePower";

        public static readonly string SresModScheme               = "SresModScheme";
        public static readonly string SresChannelCde              = "SresChannelCde";

        public static readonly string SresIChanAvgInactivePower   = "SresIChanAvgInactivePower";
        public static readonly string SresQChanAvgInactivePower   = "SresQChanAvgInactivePower";

        /// <summary>
        /// This value starts with a lowercase letter, unlike its identifier, so any lookup that
        /// compares keys case-sensitively must pass this field rather than a typed "FirstPcgIndex".
        /// </summary>
        public static readonly string FirstPcgIndex               = "firstPcgIndex";
        /// <summary>
        /// Keys for trace, vector and hex-string results, as opposed to the scalar figures above.
        /// </summary>
        public static readonly string TraceArray                  = "TraceArray";
        public static readonly string ChpVector                   = "ChpVector";
        public static readonly string TraceSymbolWidth            = "TraceSymbolWidth";
        public static readonly string TraceSlotBitLength          = "TraceSlotBitLength";
        public static readonly string IHexString                  = "IHexString";
        public static readonly string QHexString                  = "QHexString";
    }
}
