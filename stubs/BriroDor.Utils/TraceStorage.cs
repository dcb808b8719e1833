// Stand-in for the host platform's services: TraceStorage (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class TraceStorage
    {
    }
}
