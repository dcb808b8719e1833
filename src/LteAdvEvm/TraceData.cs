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
    }
}
