// Stand-in for the host platform's graphs and drawing engine: IAutoStepping (BriroDor.Graph).
namespace BriroDor.Graph
{
    public interface IAutoStepping
    {
    }
}
