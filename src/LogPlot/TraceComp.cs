using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>Specifies where to place the limit with respect to the trace.</summary>
    public enum TraceComp
    {
        /// <summary>Specifies to place the limit above the trace.</summary>
        [ScpiName("ABOVe")] Above =1,   // these must remain in the current order for compatibility
        /// <summary>Specifies to place the limit on the trace.</summary>
        [ScpiName("CROSs")] Cross =2,   // these must remain in the current order for compatibility
        /// <summary>Specifies to place the limit below the trace.</summary>
        [ScpiName("BELow")] Below =3    // these must remain in the current order for compatibility
    }
}
