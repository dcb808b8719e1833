// Stand-in for the host platform's data model: IOffsetResultsHolder (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IOffsetResultsHolder
    {
    }
}
