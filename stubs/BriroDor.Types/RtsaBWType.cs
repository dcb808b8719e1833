// Stand-in for the host platform's data model: RtsaBWType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RtsaBWType
    {
        Manual,
        BW6,
        BW5,
        BW4,
        BW3,
        BW2,
        Gaussian,
    }
}
