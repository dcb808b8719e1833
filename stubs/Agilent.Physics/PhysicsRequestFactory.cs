// Stand-in for the host platform's physics and hardware layer: PhysicsRequestFactory (Agilent.Physics).
namespace Agilent.Physics
{
    public class PhysicsRequestFactory
    {
        public Agilent.SAPhysics.Alignment.AlignmentRequest ConstructAlignment(string p0) { return default; }
        public Agilent.SAPhysics.SweptBuckets.SweptBucketsRequest ConstructRequest(string p0) { return default; }
    }
}
