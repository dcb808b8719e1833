// Stand-in for the host platform's VSA engine: WaveView (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class WaveView
    {
    }
}
