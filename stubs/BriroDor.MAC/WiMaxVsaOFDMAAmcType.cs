// Stand-in for the host platform's measurement engines and signal processing: WiMaxVsaOFDMAAmcType (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum WiMaxVsaOFDMAAmcType
    {
        AmcType1,
        AmcType2,
        AmcType3,
        WiMaxVsaOFDMAAmc4_2Type,
        WiMaxVsaOFDMAAmc2_3Type,
        WiMaxVsaOFDMAAmc1_6Type,
        WiMAXVsaOFDMAAmcTypeNormal,
    }
}
