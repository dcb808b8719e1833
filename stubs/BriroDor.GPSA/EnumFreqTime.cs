// Stand-in for the host platform's services: EnumFreqTime (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class EnumFreqTime
    {
    }
}
