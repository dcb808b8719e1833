// Stand-in for the host platform's data model: IAcpTraceAndNumericResults (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IAcpTraceAndNumericResults
    {
    }
}
