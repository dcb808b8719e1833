// Stand-in for the host platform's data model: SamTraceLedBits (BriroDor.Types).
namespace BriroDor.Types
{
    public enum SamTraceLedBits
    {
        HArdFail,
    }
}
