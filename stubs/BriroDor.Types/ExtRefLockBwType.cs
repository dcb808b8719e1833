// Stand-in for the host platform's data model: ExtRefLockBwType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ExtRefLockBwType
    {
    }
}
