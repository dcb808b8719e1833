using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Acpr
{
    // *************************************************************************
    // Synopsis:            Selection for auto sweep time settings
    // Description:         Autosweep Time selection: Normal (NORM) and Accurate 
    //                      (ACC) are the only ways RTSA can measure, In UXA 
    //                      these tokens provide additional options for 
    //                      calculation of sweep time. In FPower we use the 
    //                      default of each, normal (99%) and accurate (100%).
    // *************************************************************************

    /// <summary>
    /// Auto Sweep Time Settings
    /// </summary>
    public enum AutoSweepTimeRulesSelection
    {
        /// <summary>
        /// Normal Sweep time setting
        /// </summary>
        [ScpiName("NORMal")]
        [EnumGuiName("SweepTimeNormal")]
        Norm,

        /// <summary>
        /// Accurate sweep time setting
        /// </summary>
        [ScpiName("ACCuracy")]
        [EnumGuiName("SweepTimeAccuracy")]
        Accy
    }
}
