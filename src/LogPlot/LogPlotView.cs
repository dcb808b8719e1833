using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>LogPlot View setting.</summary>
    public enum LogPlotView
    {
        /// <summary>Specifies normal view mode.</summary>
        [ScpiName("NORMal")] Normal = 1,
        /// <summary>Specifies decade view mode.</summary>
        [ScpiName("DECade")] Decade = 2,
        /// <summary>Specifies spurious view mode.</summary>
        [ScpiName("SPURious")] Spurious = 3
    }
}
