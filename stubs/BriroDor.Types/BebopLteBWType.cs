// Stand-in for the host platform's data model: BebopLteBWType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum BebopLteBWType
    {
        BW10,
        BW1_4,
        BW3,
        BW5,
        BW15,
        BW20,
    }
}
