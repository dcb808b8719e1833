using System;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// String names for Chp SpectralMask Standard display string
    /// </summary>
    public class NameStringsChpMask
    {
        /// <summary>
        /// For LSecam and Nicam
        /// </summary>
        public const string RuleLSecamNicam = "Rule L/SECAM/NICAM";
        /// <summary>
        /// For G Pal and Nicam
        /// </summary>
        public const string RuleGPalNicam = "Rule G/PAL/NICAM";
        /// <summary>
        /// For I Pal and Nicam
        /// </summary>
        public const string RuleIPalNicam = "Rule I/PAL/NICAM";
    }
}
