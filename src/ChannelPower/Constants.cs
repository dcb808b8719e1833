/*
 * Gathers the engine's variable names and filter type values as string constants, so callers use a
 * field instead of retyping a literal. Because each field is a compile-time const, its value is
 * copied into any assembly that reads it, and changing a value means rebuilding those assemblies
 * too.
 */
namespace BriroDor.Measurements.ChannelPower
{
    // Names of the channel power engine's variables, and the filter type values it takes.
    public class Constants
    {
        public const string ChpResolutionBw      = "ResolutionBW";
        public const string ChpVideoBw           = "VideoBW";
        public const string ChpIfGainAuto        = "IfGainAuto";
        public const string ChpIfHighGain        = "IfHighGain";
        public const string ChpRrcFilterBw       = "RRCFilterBw";
        public const string ChpRrcFilterAlpha    = "RRCFilterAlpha";
        public const string ChpResolutionBwType  = "ResolutionBWType";
        public const string ChpSweepTimeAutoRule = "SweepTimeAutoRule";
        public const string ChpPerCarrier        = "ChannelPowerPerCarrier";
        public const string PsdPerCarrier        = "PsdPerCarrier";
        public const string Gaussian             = "Gaussian";
        public const string Flattop              = "Flattop";
    }
}
