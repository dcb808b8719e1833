using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Component Carrier to be measured (Used with new SCPI commands)
    /// </summary>
    public enum CustomOfdmComponentCarrier
    {
        /// <summary>Component carrier is CC0</summary>
        [GuiName("CC0")]
        [ScpiName("CC0")]
        CC0 = 0,

        /// <summary>Component carrier is CC1</summary>
        [GuiName("CC1")]
        [ScpiName("CC1")]
        CC1 = 1,

        /// <summary>Component carrier is CC2</summary>
        [GuiName("CC2")]
        [ScpiName("CC2")]
        CC2 = 2,

        /// <summary>Component carrier is CC3</summary>
        [GuiName("CC3")]
        [ScpiName("CC3")]
        CC3 = 3,

        /// <summary>Component carrier is CC4</summary>
        [GuiName("CC4")]
        [ScpiName("CC4")]
        CC4 = 4,

        /// <summary>Component carrier is CC5</summary>
        [GuiName("CC5")]
        [ScpiName("CC5")]
        CC5 = 5,

        /// <summary>Component carrier is CC6</summary>
        [GuiName("CC6")]
        [ScpiName("CC6")]
        CC6 = 6,

        /// <summary>Component carrier is CC7</summary>
        [GuiName("CC7")]
        [ScpiName("CC7")]
        CC7 = 7
    }

    /// <summary>
    /// Component Carrier to be measured (Used with old color-coded commands)
    /// </summary>
    public enum CustomOfdmExtendedCarrier
    {
        /// <summary>All Component Carriers</summary>
        [GuiName("All")]
        [ScpiName("ALL")]
        All = -1,

        /// <summary>Component carrier is CC0</summary>
        [GuiName("CC0")]
        [ScpiName("CC0")]
        CC0 = 0,

        /// <summary>Component carrier is CC1</summary>
        [GuiName("CC1")]
        [ScpiName("CC1")]
        CC1 = 1,

        /// <summary>Component carrier is CC2</summary>
        [GuiName("CC2")]
        [ScpiName("CC2")]
        CC2 = 2,

        /// <summary>Component carrier is CC3</summary>
        [GuiName("CC3")]
        [ScpiName("CC3")]
        CC3 = 3,

        /// <summary>Component carrier is CC4</summary>
        [GuiName("CC4")]
        [ScpiName("CC4")]
        CC4 = 4,

        /// <summary>Component carrier is CC5</summary>
        [GuiName("CC5")]
        [ScpiName("CC5")]
        CC5 = 5,

        /// <summary>Component carrier is CC6</summary>
        [GuiName("CC6")]
        [ScpiName("CC6")]
        CC6 = 6,

        /// <summary>Component carrier is CC7</summary>
        [GuiName("CC7")]
        [ScpiName("CC7")]
        CC7 = 7
    }
}
