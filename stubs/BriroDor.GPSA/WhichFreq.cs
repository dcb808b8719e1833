// Stand-in for the host platform's services: WhichFreq (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class WhichFreq
    {
    }
}
