using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>Specifies which Limit</summary>
    public enum WhichLimit
    {
        /// <summary>Limit line 1.</summary>
        [ScpiName("LLINE1")]
        [GuiName("Limit 1")]
        [EnumGuiName("Limit1")]
        Limit1 = 0,

        /// <summary>Limit line 2.</summary>
        [ScpiName("LLINE2")]
        [GuiName("Limit 2")]
        [EnumGuiName("Limit2")]
        Limit2 = 1,
        
        /// <summary>Limit line 3.</summary>
        [ScpiName("LLINE3")]
        [GuiName("Limit 3")]
        [EnumGuiName("Limit3")]
        Limit3 = 2
    }
}
