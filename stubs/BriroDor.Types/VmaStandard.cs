// Stand-in for the host platform's data model: VmaStandard (BriroDor.Types).
namespace BriroDor.Types
{
    public enum VmaStandard
    {
    }
}
