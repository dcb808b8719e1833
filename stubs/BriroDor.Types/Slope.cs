// Stand-in for the host platform's data model: Slope (BriroDor.Types).
namespace BriroDor.Types
{
    public enum Slope
    {
    }
}
