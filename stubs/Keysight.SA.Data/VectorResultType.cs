// Stand-in for the host platform's data model: VectorResultType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum VectorResultType
    {
    }
}
