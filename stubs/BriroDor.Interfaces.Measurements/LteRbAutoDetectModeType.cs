// Stand-in for the host platform's services: LteRbAutoDetectModeType (BriroDor.Interfaces.Measurements).
namespace BriroDor.Interfaces.Measurements
{
    public enum LteRbAutoDetectModeType
    {
        DetectMix,
    }
}
