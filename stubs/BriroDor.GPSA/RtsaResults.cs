// Stand-in for the host platform's services: RtsaResults (BriroDor.GPSA), the results of the
// real-time analyzer's acquisition: the density histogram and its size, how many FFTs it holds,
// and counters that advance with each new result. It keeps what the engine gives it.
using BriroDor.Types;

namespace BriroDor.GPSA
{
    public class RtsaResults
    {
        public RtsaHistogram Histogram { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public long FftCount { get; set; }
        public long ResultCounter { get; set; }
        public long Edition { get; set; }
        public object Syncroot { get; } = new object();
    }
}
