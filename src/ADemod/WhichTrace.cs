using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines traces
    /// </summary>
    public enum WhichTrace
    {
        /// <summary>
        /// Trace 1
        /// </summary>
        [ScpiName("RFSPectrum")]
        Trace1 = 0,

        /// <summary>
        /// Trace 2
        /// </summary>
        [ScpiName("DEMod")]
        Trace2,

        /// <summary>
        /// Trace 3
        /// </summary>
        [ScpiName("DAVerage")]
        Trace3,

        /// <summary>
        /// Trace 4
        /// </summary>
        [ScpiName("DMAXimum")]
        Trace4,

        /// <summary>
        /// Trace 5
        /// </summary>
        [ScpiName("DMINimum")]
        Trace5,

        /// <summary>
        /// Trace 6
        /// </summary>
        [ScpiName("AFSPectrum")]
        Trace6,

        /// <summary>
        /// Trace 7
        /// </summary>
        [ScpiName("RFENvelope")]
        Trace7,

        /// <summary>
        /// Trace 8
        /// </summary>
        [ScpiName("DRAW")]
        Trace8
    }
}
