// Stand-in for the host platform's data model: ITraceData (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface ITraceData
    {
    }
}
