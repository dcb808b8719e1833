// Stand-in for the host platform's physics and hardware layer: IQPairsRequest (Agilent.SAPhysics.IQPairs).
namespace Agilent.SAPhysics.IQPairs
{
    public class IQPairsRequest
    {
        // The simulated digitizer samples at 1.25 times the IF bandwidth: a bandwidth request sets
        // the sample interval, a sample-time request sets the bandwidth.
        public Agilent.SAPhysics.SweptBuckets.CompleteEventArgs PreviewSettings()
        {
            double ifbw = IFBW > 0 ? IFBW : SampleTime > 0 ? 1 / (1.25 * SampleTime) : 0;
            return new Agilent.SAPhysics.SweptBuckets.CompleteEventArgs { ActualIFBW = ifbw, SampleInterval = ifbw > 0 ? 1 / (1.25 * ifbw) : 0 };
        }
        public bool ArbitrarySampleRate { get; set; }
        public bool ExtendIfFlatness { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double IFBW { get; set; }
        public Agilent.Physics.IFTypes IFType { get; set; }
        public double SampleTime { get; set; }
        public int VideoDecimation { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual VideoDecimationMode { get; set; }
    }
}
