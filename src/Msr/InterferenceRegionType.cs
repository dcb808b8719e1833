using BriroDor.Common;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;


namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// The parameter that represents the location of the region for interference
    /// </summary>
    public enum InterferenceRegionType
    {
        /// <summary>
        /// UI text for Outer
        /// </summary>
        [ScpiName("OUTer"), GuiName("Outer")]
        Outer = 0, // Caution : These numbers truthfully reflect the index with models. Do not change.

        /// <summary>
        /// UI text for Inner
        /// </summary>
        [ScpiName("INNer"), GuiName("Inner")]
        Inner = 1,
        [ScpiName("INNer"), GuiName("Inner")]
        AcrossCarriers = Inner,
    }
}
