// Stand-in for the host platform's data model: IZeroSpanTraceHolder (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IZeroSpanTraceHolder
    {
    }
}
