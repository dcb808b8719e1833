// Stand-in for the host platform's data model: Avg2DType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum Avg2DType
    {
        AVG2DTYPE_VECTOR,
        Blanking,
        avg2DTypeRms,
    }
}
