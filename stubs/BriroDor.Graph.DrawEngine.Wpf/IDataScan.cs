// Stand-in for the host platform's graphs and drawing engine: IDataScan (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public interface IDataScan
    {
    }
}
