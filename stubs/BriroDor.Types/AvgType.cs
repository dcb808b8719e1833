// Stand-in for the host platform's data model: AvgType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AvgType
    {
    }
}
