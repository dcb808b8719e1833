// Stand-in for the host platform's measurement engines and signal processing: RegionTraceHolder (BriroDor.Dsp),
// a frequency region (start to stop) with up to four traces that span from the trace start to the trace stop.
namespace BriroDor.Dsp
{
    public class RegionTraceHolder
    {
        public RegionTraceHolder(double startFreq, double stopFreq, double traceStartFreq, double traceStopFreq,
            Agilent.Common.MemoryManager.ArraySegmentEx<float> trace0, Agilent.Common.MemoryManager.ArraySegmentEx<float> trace1,
            Agilent.Common.MemoryManager.ArraySegmentEx<float> trace2, Agilent.Common.MemoryManager.ArraySegmentEx<float> trace3)
        {
            StartFreq = startFreq; StopFreq = stopFreq; TraceStartFreq = traceStartFreq; TraceStopFreq = traceStopFreq;
            Traces = new[] { trace0, trace1, trace2, trace3 };
        }
        public RegionTraceHolder() { Traces = new Agilent.Common.MemoryManager.ArraySegmentEx<float>[4]; }
        public double StartFreq { get; }
        public double StopFreq { get; }
        public double TraceStartFreq { get; }
        public double TraceStopFreq { get; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float>[] Traces { get; }
    }
}
