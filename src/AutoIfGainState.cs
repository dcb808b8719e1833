using System;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// State of the automatically controlled IF gain
    /// </summary>
    public enum AutoIfGainState
    {
        /// <summary>
        /// Auto Range
        /// </summary>
        [ScpiName(values: new string[] { "AUTOrange" })]
        [GuiName("Autorange")]
        Autorange,
        /// <summary>
        /// High Gain
        /// </summary>
        [ScpiName(values: new string[] { "HIGH" })]
        [GuiName("High Gain")]
        High,
        /// <summary>
        /// Low Gain
        /// </summary>
        [ScpiName(values: new string[] { "LOW" })]
        [GuiName("Low Gain")]
        Low
    }
}
