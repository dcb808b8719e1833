// Stand-in for the host platform's services: FftIfGainUI (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class FftIfGainUI
    {
    }
}
