// Stand-in for the host platform's data model: Average2DType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum Average2DType
    {
        AvgVectorRows,
    }
}
