// Stand-in for the host platform's data model: RtsaBWType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RtsaBWType
    {
    }
}
