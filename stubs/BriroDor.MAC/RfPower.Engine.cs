// Stand-in for the host platform's RF power engine (BriroDor.MAC): without a power meter it sweeps the
// simulated input in zero span at the centre frequency through the resolution bandwidth, keeps the trace and
// its peak, and raises Completed. With a power meter it has nothing to read: the meter is absent here.
namespace BriroDor.MAC
{
    public partial class RfPower
    {
        private const int Points = 1001;

        public override void Execute()
        {
            var trace = Trace ?? new BriroDor.GpsaEngine.Trace();
            trace.Values = UsePowerMeter ? new double[0] : SimulatedInput.SegmentDbm(CenterFrequency, CenterFrequency, ResolutionBW, Points);
            trace.Count = trace.Values.Length;
            Trace = trace;
            TracePeak = trace.Values.Length > 0 ? System.Linq.Enumerable.Max(trace.Values) : double.NaN;
            OnCompleted();
        }
    }
}
