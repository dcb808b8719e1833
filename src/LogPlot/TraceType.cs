using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>
    /// Scpi tree of commands pertaining to trace.
    /// </summary>
    public enum TraceType
    {
        /// <summary>Specifies raw data</summary>      
        [ScpiName("RAW")]
        [EnumGuiName(UIUsage.FieldPanelLongLabel | UIUsage.FieldPanelShortLabel, "TraceRaw")]        
        Raw = 1,

        /// <summary>Specifies smoothed data</summary>         
        [ScpiName("SMOothed")]
        [EnumGuiName(UIUsage.FieldPanelLongLabel | UIUsage.FieldPanelShortLabel, "TraceSmoothed")]
        Smoothed = 2,

        /// <summary>Specifies reference data</summary>
        [ScpiName("VIEW")]
        [EnumGuiName(UIUsage.FieldPanelLongLabel | UIUsage.FieldPanelShortLabel, "TraceReference")]
        View = 3,
        
        /// <summary>Specifies blank data</summary>
        [ScpiName("BLANk")]
        [EnumGuiName(UIUsage.FieldPanelLongLabel | UIUsage.FieldPanelShortLabel, "TraceBlank")]
        Blank = 4
    }
}
