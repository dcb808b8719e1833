using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// ASK I/Q encode type.
    /// </summary>
    public enum AskEncodeType
    {
        /// <summary>
        /// None
        /// </summary>
        [ScpiName("NONE")]
        [GuiName("None")]
        [EnumGuiName("None")]
        None,
        
        /// <summary>
        /// Manchester
        /// </summary>
        [ScpiName("MANChester")]
        [GuiName("Manchester")]
        [EnumGuiName("Manchester")]
        Manchester,
        
        /// <summary>
        /// Fm0
        /// </summary>
        [ScpiName("FM0")]
        [GuiName("FM 0")]
        [EnumGuiName("FM 0")]
        Fm0,
        
        /// <summary>
        /// Pie
        /// </summary>
        [ScpiName("PIE")]
        [GuiName("PIE")]
        [EnumGuiName("PIE")]
        Pie,
        
        /// <summary>
        /// Miller 2
        /// </summary>
        [ScpiName("MILLER2")]
        [GuiName("Miller 2")]
        [EnumGuiName("Miller 2")]
        Miller2,
        
        /// <summary>
        /// Miller 4
        /// </summary>
        [ScpiName("MILLER4")]
        [GuiName("Miller 4")]
        [EnumGuiName("Miller 4")]
        Miller4,
        
        /// <summary>
        /// Miller 8
        /// </summary>
        [ScpiName("MILLER8")]
        [GuiName("Miller 8")]
        [EnumGuiName("Miller 8")]
        Miller8
    }
}
