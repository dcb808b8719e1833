// Stand-in for the host platform's services: dsp (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class dsp
    {
    }
}
