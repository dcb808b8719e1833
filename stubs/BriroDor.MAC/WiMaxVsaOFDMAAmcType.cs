// Stand-in for the host platform's measurement engines and signal processing: WiMaxVsaOFDMAAmcType (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum WiMaxVsaOFDMAAmcType
    {
    }
}
