// Stand-in for the host platform's services: DblPairsPacked (Keysight.SA.Dsp).
namespace Keysight.SA.Dsp
{
    public class DblPairsPacked
    {
    }
}
