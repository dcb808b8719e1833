// Stand-in for the host platform's data model: AutoDemodVectors (BriroDor.Types).
namespace BriroDor.Types
{
    public class AutoDemodVectors
    {
    }
}
