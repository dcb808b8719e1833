// Stand-in for the host platform's physics and hardware layer: DataFormat (Agilent.SAPhysics.SweptBuckets).
namespace Agilent.SAPhysics.SweptBuckets
{
    public enum DataFormat
    {
        FloatData,
    }
}
