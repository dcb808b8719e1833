// Stand-in for the host platform's services: WhichFreq (BriroDor.GPSA), which frequency a setting names. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum WhichFreq
    {
        centerFreq,
        startFreq,
        stopFreq,
    }
}
