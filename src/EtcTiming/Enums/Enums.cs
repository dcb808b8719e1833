using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.EtcTiming.Enums
{
    public enum ViewType
    {
        Timing
    }

    /// <summary>
    /// Internal, so it is not exposed outside this assembly; members follow declaration order with
    /// values 0, 1 and 2.
    /// </summary>
    internal enum XRefPosition
    {
        Left,
        Center,
        Right
    }
    /// <summary>
    /// Class 'Enums from clr class 'CompNoiseBandS device adapter'
    /// </summary>
    public enum eIFGain
    {
        Autorange,
        High,
        Low,
    }

    /// <summary>
    /// Class 'Enums from clr class 'CompNoiseBandS device adapter'
    /// </summary>
    public enum eBandFunctionType
    {
        /// <summary>
        /// Off is last, so its numeric value is 3; code that tests for zero to mean off would pick
        /// Noise instead.
        /// </summary>
        [ScpiName("NOISe")]
        Noise,

        [ScpiName("BPOWer")]
        Bpower,

        [ScpiName("BDENsity")]
        Bdensity,

        [ScpiName("OFF")]
        Off,
    }
}
