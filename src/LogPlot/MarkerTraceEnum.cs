using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>Identifies one of the traces</summary>
    public enum MarkerTraceEnum
    {
        /// <summary>Trace 1</summary>
        [ScpiName("Temp1")]
        [GuiName("Trace 1")]
        [EnumGuiName("Trace1")]
        Trace1 = 1,
        
        /// <summary>Trace 2</summary>
        [ScpiName("Temp2")]
        [GuiName("Trace 2")]
        [EnumGuiName("Trace2")]
        Trace2 = 2,
        
        /// <summary>Trace 3</summary>
        [ScpiName("Temp3")]
        [GuiName("Trace 3")]
        [EnumGuiName("Trace3")]
        Trace3 = 3
    }
}
