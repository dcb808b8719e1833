// Stand-in for the host platform's data model: IZeroSpanTraceHolder (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IZeroSpanTraceHolder
    {
        int DataAmount { get; set; }
        bool EnableUnseenTrace { get; set; }
        int NumberOfValidPoints { get; set; }
        double SweepTime { get; set; }
        double[] Trace { get; set; }
        double[] TraceIndex { get; set; }
        double[] UnseenTrace { get; set; }
    }
}
