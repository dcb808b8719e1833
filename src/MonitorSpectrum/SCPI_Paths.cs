using System.Diagnostics.CodeAnalysis;
using BriroDor.Vsa;
using Keysight.Ccl.Api.UI;
using BriroDor.Common;
using BriroDor.Types;

namespace BriroDor.Measurements.MonitorSpectrum
{
    /// <summary>
    /// Clear Trace Number
    /// remote method name "CLEar:"
    /// </summary>
    public enum ClearTraceNum
    {
        /// <summary>
        /// Trace1 
        /// </summary>
        [ScpiName("TRACe1")]
        Trace1 = 1,
        /// <summary>
        /// Trace2 
        /// </summary>
        [ScpiName("TRACe2")]
        Trace2 = 2,
        /// <summary>
        /// Trace3 
        /// </summary>
        [ScpiName("TRACe3")]
        Trace3 = 3
    }

    /// <summary>
    /// Marker Function
    /// remote method name "CALCulate:MARKer[1-4]:FUNCtion"
    /// </summary>
    public enum MarkerFunctionType
    {
        /// <summary>
        /// Noise
        /// </summary>
        [ScpiName("NOISe"), EnumGuiName( UIUsage.MenuItem, "MrkrBandFuncNoiseLabel", UIUsage.UiToolTip, "MrkrBandFuncNoiseLabel" )]
        Noise = 1,
        /// <summary>
        /// BandPower
        /// </summary>
        [ScpiName("BPOWer"), EnumGuiName( UIUsage.MenuItem, "MrkrBandFuncBPowerRB", UIUsage.UiToolTip, "MrkrBandFuncBPowerRB" )]
        BandPower = 2,
        /// <summary>
        /// Band Density
        /// </summary>
        [ScpiName("BDENsity"), EnumGuiName( UIUsage.MenuItem, "MrkrBandFuncBDensityRB", UIUsage.UiToolTip, "MrkrBandFuncBDensityRB" )]
        BandDensity = 3,
        /// <summary>
        /// Off
        /// </summary>
        [ScpiName("OFF"), EnumGuiName( UIUsage.GuiPropertyString, "Off" )]
        Off = 4
    }

    /// <summary>
    /// Marker Trace Select
    /// </summary>
    public enum MarkerTraceEnum
    {
        /// <summary>
        /// Trace 1 
        /// </summary>
        [ScpiName("Temp1")]
        Trace1 = 1,
        /// <summary>
        /// Trace 2 
        /// </summary>
        [ScpiName("Temp2")]
        Trace2 = 2,
        /// <summary>
        /// Trace 3 
        /// </summary>
        [ScpiName("Temp3")]
        Trace3 = 3
    }



}
