// Stand-in for the host platform's data model: AvgMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AvgMode
    {
    }
}
