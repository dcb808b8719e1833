/*
 * Defines the value sets for the APD measurement: which view is shown, how found signals are
 * sorted and which trace a result belongs to. Sort and trace members carry a ScpiName, which pairs
 * each value with a remote command keyword, and a GUI name that labels it on screen.
 */
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Apd
{
    //=============================================================================
    public enum ViewType
    {
        /// <summary>
        /// APDTrace is pinned to 0 and LimitEditor takes 1 by implicit increment.
        /// </summary>
        APDTrace = 0,
        LimitEditor, 
    }

    //=============================================================================
    public enum SortSignalBy
    {
        [ScpiName("FREQuency")]
        [EnumGuiName("ByFreq", null, null, null)]
        Frequency = 0, 
        [ScpiName("DLEVel")]
        [EnumGuiName("ByDistLevel", null, null, null)]
        DistLevel = 1, 
        [ScpiName("PROBability")]
        [EnumGuiName("ByPrbltyOfTime", null, null, null)]
        Probability = 2, 
        [ScpiName("TIME")]
        [EnumGuiName("ByTime", null, null, null)]
        Time = 3, 
    }

    //=============================================================================
    public enum TraceType
    {
    
        /// <summary>
        /// Numbering starts at 1, so a default (zero) TraceType matches no named member.
        /// </summary>
        [ScpiName("MEAS")]
        [GuiName("Measured")]
        Measured = 1,

       
        [ScpiName("MEAS2")]
        [GuiName("Measured 2")]
        Measured2 = 2,

       
        [ScpiName("ELIMit")]
        [GuiName("Exceeded Limit")]
        Exceed = 3
    
    }

}
