// Stand-in for the host platform's data model: WiMaxVsaOFDMASubFrameType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WiMaxVsaOFDMASubFrameType
    {
        Dl,
        Ul,
    }
}
