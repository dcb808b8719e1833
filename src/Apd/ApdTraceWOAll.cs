using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// ApdTraceWOAll - to get the Apd Trace value without All 
    /// </summary>    
    public enum ApdTraceWOAll
    {
        /// <summary>
        /// Measured1
        /// </summary>
        [ScpiName("MEAS")]
        Measured1 = 0,

        /// <summary>
        /// Measured2
        /// </summary>
        [ScpiName("MEAS2")]
        Measured2 = 1,

        /// <summary>
        /// None
        /// </summary>
        None = 2
    }
}
