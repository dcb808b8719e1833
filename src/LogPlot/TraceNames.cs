using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>Identifies one of the traces.</summary>
    public enum TraceNames
    {
        /// <summary>Identifies Trace 1.</summary>
        [ScpiName("TRACE1")]Trace1 = 1,
        /// <summary>Identifies Trace 2.</summary>
        [ScpiName("TRACE2")]Trace2 = 2,
        /// <summary>Identifies Trace 3.</summary>
        [ScpiName("TRACE3")]Trace3 = 3
    }
}
