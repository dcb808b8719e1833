// Stand-in for the host platform's measurement engines and signal processing: OrfsMeasSetupParamStateFactory (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class OrfsMeasSetupParamStateFactory
    {
    }
}
