// Stand-in for the host platform's services: GsmEdgeInterface (BriroDor.Hooks).
namespace BriroDor.Hooks
{
    public class GsmEdgeInterface
    {
    }
}
