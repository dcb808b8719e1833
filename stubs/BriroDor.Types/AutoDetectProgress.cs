// Stand-in for the host platform's data model: AutoDetectProgress (BriroDor.Types).
namespace BriroDor.Types
{
    public class AutoDetectProgress
    {
    }
}
