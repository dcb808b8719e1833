// Stand-in for the host platform's data model: BPFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public enum BPFilter
    {
        Off,
        OFF = Off,
        BpfOff = Off,
        CCITT,
        ART,
        ARCH,
        ARTCompress,
        ARTExpand,
        CCITTCompress,
        CCITTExpand,
        AWeighting,
        CWeighting,
        CMessage,
        CCIR1K,
        CCIR2K,
        CCIRUnweighted,
    }
}
