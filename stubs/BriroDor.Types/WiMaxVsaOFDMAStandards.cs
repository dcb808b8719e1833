// Stand-in for the host platform's data model: WiMaxVsaOFDMAStandards (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WiMaxVsaOFDMAStandards
    {
        IEEE80216_90,
    }
}
