// Stand-in for the host platform's services: LimitHandler (BriroDor.Visuals), the engine's set of
// limit lines. Each line keeps the settings it is given.
namespace BriroDor.Visuals
{
    public class LimitHandler
    {
        public class Limit
        {
            public bool On { get; set; }
            public global::BriroDor.GPSA.LimitPassEnum PassFail { get; set; }
            public bool Upper { get; set; }
            public bool RelToRL { get; set; }
            public bool RelToCF { get; set; }
            public bool TimeDomain { get; set; }
            public bool LogFreq { get; set; }
            public bool LogAmpl { get; set; }
            public double Margin { get; set; }
            public double RL { get; set; }
            public double XOffset { get; set; }
            public double YOffset { get; set; }
            public int TraceNum { get; set; }
            public BriroDor.GPSA.XYList XY { get; set; }
        }

        private readonly Limit[] _limits;

        public LimitHandler(int numLimits)
        {
            _limits = new Limit[numLimits];
            for (int i = 0; i < numLimits; i++) _limits[i] = new Limit();
        }

        public Limit this[int index] { get { return _limits[index]; } }
        public int Length { get { return _limits.Length; } }
        public bool TestLimits { get; set; }

        public void SetTraceNum(int limit, int trace) { _limits[limit].TraceNum = trace; }

        // The engine hands the handler no trace data here, so no limit line has a point to fail.
        public int CLimit(bool withMargin) { return 0; }
    }
}
