// Stand-in for the host platform's measurement engines and signal processing: WiMaxVsaOFDMAAmcType (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum WiMaxVsaOFDMAAmcType
    {
        AmcType3,
        AmcType2,
        AmcType1,
        WiMaxVsaOFDMAAmc1_6Type,
        WiMaxVsaOFDMAAmc2_3Type,
        WiMaxVsaOFDMAAmc4_2Type,
        WiMAXVsaOFDMAAmcTypeNormal,
    }
}
