// Stand-in for the host platform's measurement engines and signal processing: CodeOrder (BriroDor.MAC.EVDO).
namespace BriroDor.MAC.EVDO
{
    public enum CodeOrder
    {
        Block0F_Block1F,
        Block1F_Block0F,
        IQ,
        WALSH,
    }
}
