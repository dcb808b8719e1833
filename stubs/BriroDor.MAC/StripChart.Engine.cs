// Stand-in for the host platform's strip chart engine (BriroDor.MAC): it dwells at the centre frequency (zero
// span), fills each detector's trace with the level of the simulated input seen through the resolution bandwidth at
// one point a bucket, reports the buckets as valid and raises Completed.
namespace BriroDor.MAC
{
    public partial class StripChart
    {
        public override void Execute()
        {
            int points = NumberOfBuckets > 0 ? System.Math.Min(NumberOfBuckets, 200000) : 1000;
            double rbw = ResolutionBW > 0 ? ResolutionBW : 9e3;
            double level = SimulatedInput.SegmentDbm(CenterFrequency, CenterFrequency, rbw, 2)[0];
            if (TraceResults == null || TraceResults.Length < 3) TraceResults = new Agilent.Common.MemoryManager.ArraySegmentEx<float>[3];
            for (int d = 0; d < TraceResults.Length; d++)
            {
                var trace = TraceResults[d] ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
                trace.Resize(points);
                for (int i = 0; i < points; i++) trace[i] = (float)level;
                TraceResults[d] = trace;
            }
            DataLength = points;
            NumberOfValidBuckets = points;
            OnCompleted();
        }
    }
}
