// Stand-in for the host platform's drawing engine: IDataScan (BriroDor.Graph.DrawEngine), one scan of
// trace data that the Forms graph adapter hands to the graph.
namespace BriroDor.Graph.DrawEngine
{
    public interface IDataScan
    {
    }
}
