using BriroDor.InstConfiguration;

namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// The data types of a trace's data vector as the trace data helpers name them.
    /// IdxDoubleComplex is the type of the complex (real, imaginary) float pairs written with DataSet.
    /// </summary>
    public static class TraceData
    {
        public const short IdxDoubleComplex = (short)VectorXYYStndType.VX_TYPE_REAL;

        /// <summary>
        /// Trace LED flag of a trace that waits for its first measurement result. It sits above the
        /// 16 status bits, so MeasData.Status strips it and reports no data until a result arrives.
        /// </summary>
        public const int NEED_MEAS_DISPLAY_BIT = 0x10000;
    }
}
