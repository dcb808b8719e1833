using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Power Results Selection
    /// </summary>
    public enum PowerResultsSelection
    {
        /// <summary>
        /// Power results selection Outer
        /// </summary>
        [ScpiName("OUTer")]
        [GuiName("Outer")]
        Outer = 0,

        /// <summary>
        /// Power results selection Outer and Inner
        /// </summary>        
        [ScpiName("OINNer")]
        [GuiName("Outer && Inner")]
        OuterAndInner
    }
}
