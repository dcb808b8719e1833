// Stand-in for the host platform's measurement engines and signal processing: StartStopInProgress (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class StartStopInProgress
    {
    }
}
