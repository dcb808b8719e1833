// Stand-in for the host platform's data model: IO (BriroDor.Types).
namespace BriroDor.Types
{
    public class IO
    {
    }
}
