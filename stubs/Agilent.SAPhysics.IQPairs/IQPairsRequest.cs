// Stand-in for the host platform's physics and hardware layer: IQPairsRequest (Agilent.SAPhysics.IQPairs).
namespace Agilent.SAPhysics.IQPairs
{
    public class IQPairsRequest
    {
        public Agilent.SAPhysics.SweptBuckets.CompleteEventArgs PreviewSettings() { return default; }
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
