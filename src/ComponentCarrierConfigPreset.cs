using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements
{
    /// <summary>
    /// Pre-defined component carrier locations.
    /// </summary>
    public enum ComponentCarrierConfigPreset
    {
        /// <summary>
        /// No component carriers.
        /// </summary>
        [GuiName("NONE"), ScpiName("NONE")]
        NONE = 0,

        /// <summary>
        /// First component carrier 
        /// </summary>
        [GuiName("ETC1"), ScpiName("ETC1")]
        ETC1 = 1,

        /// <summary>
        /// Second component carrier 
        /// </summary>
        [GuiName("ETC2"), ScpiName("ETC2")]
        ETC2 = 2,

        /// <summary>
        /// Third component carrier 
        /// </summary>
        [GuiName("ETC3"), ScpiName("ETC3")]
        ETC3 = 3
    }
}
