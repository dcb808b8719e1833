// Stand-in for the host platform's data model: BebopLteBWType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum BebopLteBWType
    {
    }
}
