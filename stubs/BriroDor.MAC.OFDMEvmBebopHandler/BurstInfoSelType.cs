// Stand-in for the host platform's measurement engines and signal processing: BurstInfoSelType (BriroDor.MAC.OFDMEvmBebopHandler).
namespace BriroDor.MAC.OFDMEvmBebopHandler
{
    public enum BurstInfoSelType
    {
        AUTO,
        FCH,
        CONFIGURED,
    }
}
