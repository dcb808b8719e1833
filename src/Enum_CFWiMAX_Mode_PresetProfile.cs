using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Available WiMAX modulation and analysis presets.
    /// </summary>
    /// <remarks>Only the options licensed will be selectable and must be at least 500 MHz and not exceed 3600 MHz
    /// </remarks>
    public enum Enum_CFWiMAX_Mode_PresetProfile
    {
        /// <summary>The 1.25 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B1M25")]MHz125,
        
        /// <summary>The 1.5 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B1M5")]MHz150,
        
        /// <summary>The 1.75 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B1M75")]MHz175,
        
        /// <summary>The 2.5 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B2M5")]MHz25,
        
        /// <summary>The 2.75 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B2M75")]MHz275,
        
        /// <summary>The 3 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B3M")]MHz3,
        
        /// <summary>The 3.5 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B3M5")]MHz35,
        
        /// <summary>The 5 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B5M")]MHz5,
        
        /// <summary>The 5.5 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B5M5")]MHz55,
        
        /// <summary>The 6 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B6M")]MHz6,

        /// <summary>The 7 MHz Channel Bandwidth wide WiMAX</summary> 
        [ScpiName("B7M")]MHz7,
    
        /// <summary>The 10 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B10M")]MHz10,
        
        /// <summary>The 11 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B11M")]MHz11,
        
        /// <summary>The 12 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B12M")]MHz12,
        
        /// <summary>The 14 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B14M")]MHz14,
        
        /// <summary>The 15 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B15M")]MHz15,
        
        /// <summary>The 20 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B20M")]MHz20,
        
        /// <summary>The 24 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B24M")]MHz24,
        
        /// <summary>The 28 MHz Channel Bandwidth wide WiMAX</summary>
        [ScpiName("B28M")]MHz28,
    }
}
