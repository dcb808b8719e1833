// Stand-in for the host platform's services: ParallelBatch (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ParallelBatch
    {
    }
}
