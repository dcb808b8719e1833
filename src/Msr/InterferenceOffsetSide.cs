using BriroDor.Common;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// The parameter that represents offset direction of frequency based on the center frequency.
    /// </summary>
    public enum InterferenceOffsetSide
    {
        /// <summary>
        /// SCPI command text for positive
        /// </summary>
        [ScpiName("POSitive")]
        Positive = 0,

        /// <summary>
        /// SCPI command text for negative
        /// </summary>
        [ScpiName("NEGative")]
        Negative = 1
    }
}
