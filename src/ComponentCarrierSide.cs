using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements
{
    /// <summary>
    /// Side of a component carrier.
    /// </summary>
    public enum ComponentCarrierSide
    {
        /// <summary>
        /// Negative side.
        /// </summary>
        [GuiName("Negative"), ScpiName("NEGative")]
        Neg = 0,

        /// <summary>
        /// Positive side.
        /// </summary>
        [GuiName("Positive"), ScpiName("POSitive")]
        Pos = 1
    }
}
