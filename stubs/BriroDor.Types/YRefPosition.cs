// Stand-in for the host platform's data model: YRefPosition (BriroDor.Types).
namespace BriroDor.Types
{
    public enum YRefPosition
    {
    }
}
