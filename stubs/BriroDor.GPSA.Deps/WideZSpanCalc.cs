// Stand-in for the host platform's services: WideZSpanCalc (BriroDor.GPSA.Deps).
namespace BriroDor.GPSA.Deps
{
    public class WideZSpanCalc
    {
    }
}
