// Stand-in for the host platform's data model: AverageMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AverageMode
    {
    }
}
