// Stand-in for the host platform's data model: LteLinkType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LteLinkType
    {
    }
}
