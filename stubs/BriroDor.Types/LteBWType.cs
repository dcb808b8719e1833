// Stand-in for the host platform's data model: LteBWType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LteBWType
    {
    }
}
