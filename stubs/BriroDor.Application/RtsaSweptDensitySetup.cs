// Stand-in for the host platform's services: RtsaSweptDensitySetup (BriroDor.Application). It cuts the span into the
// fewest equal chunks that each fit the real-time IF path (the platform database's widest real-time span).
namespace BriroDor.Application
{
    public class RtsaSweptDensitySetup
    {
        private readonly double _maxWidth = 10e6;
        public void Setup(object a0, object a1, bool a2, object a3)
        {
            double span = System.Convert.ToDouble(a0);
            NumChunks = System.Math.Max(1, (int)System.Math.Ceiling(span / _maxWidth));
            ChunkSpacing = span > 0 ? span / NumChunks : _maxWidth;
        }
        public double ChunkSpacing { get; set; }
        public int NumChunks { get; set; }
        public RtsaSweptDensitySetup(object a0) { if (a0 is System.Collections.Hashtable db && db["RtsaSpanMax"] is double max) _maxWidth = max; }
        public RtsaSweptDensitySetup() { }
    }
}
