// Stand-in for the host platform's measurement engines and signal processing: CodeOrder (BriroDor.MAC.EVDO).
namespace BriroDor.MAC.EVDO
{
    // Normal (Hadamard) and BitReverse hold 0 and 1, the numbers of the code-order setting that
    // the measurements cast to this enum.
    public enum CodeOrder
    {
        Normal = 0,
        BitReverse = 1,
        Block0F_Block1F,
        Block1F_Block0F,
        IQ,
        WALSH,
    }
}
