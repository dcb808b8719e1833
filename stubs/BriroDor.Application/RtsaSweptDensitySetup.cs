// Stand-in for the host platform's services: RtsaSweptDensitySetup (BriroDor.Application). It cuts the span into the
// fewest equal chunks that each fit the real-time IF path (the platform database's widest real-time span).
namespace BriroDor.Application
{
    public class RtsaSweptDensitySetup
    {
        private readonly double _maxWidth = 10e6;
        public void Setup(object spanValue, object centerFrequency, bool usePreselector, object digitalBusWideband)
        {
            double span = System.Convert.ToDouble(spanValue);
            NumChunks = System.Math.Max(1, (int)System.Math.Ceiling(span / _maxWidth));
            ChunkSpacing = span > 0 ? span / NumChunks : _maxWidth;
        }
        public double ChunkSpacing { get; set; }
        public int NumChunks { get; set; }
        public RtsaSweptDensitySetup(object platformDatabase) { if (platformDatabase is System.Collections.Hashtable db && db["RtsaSpanMax"] is double max) _maxWidth = max; }
        public RtsaSweptDensitySetup() { }
    }
}
