using System;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
namespace BriroDor.Measurements.SpotFrequency
{
    /// <summary> 
    /// Measurement type Enum. 
    /// </summary>
    public enum MeasType
    {
        /// <summary> 
        /// Measure DANL 
        /// </summary>
        [BriroDor.Types.EnumGuiName("DANLFloor")]
        [ScpiName("DANL")]
        DANL = 1,

        /// <summary> 
        /// Measure Phase Noise 
        /// </summary> 
        [BriroDor.Types.EnumGuiName("PhaseNoise")]
        [ScpiName("PN")]
        PhaseNoise = 2,

    }

    /// <summary>
    /// Numbering starts at 1, so default(ViewSelect), which is 0, matches no named member. Set a
    /// value explicitly rather than relying on the default.
    /// </summary>
    public enum ViewSelect
    {
        /// <summary> 
        /// Graphcal mode for displaying start, stop, center and span 
        /// </summary> 
        [ScpiName("GRAPh")]
        Graphs = 1,

        /// <summary> 
        /// Data Table mode for displaying start, stop, center and span 
        /// </summary> 
        [ScpiName("TABLe")]
        Table = 2,
    }
}
