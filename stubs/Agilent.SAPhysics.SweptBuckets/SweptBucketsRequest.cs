// Stand-in for the host platform's physics and hardware layer: SweptBucketsRequest (Agilent.SAPhysics.SweptBuckets).
namespace Agilent.SAPhysics.SweptBuckets
{
    public class SweptBucketsRequest
    {
    }
}
