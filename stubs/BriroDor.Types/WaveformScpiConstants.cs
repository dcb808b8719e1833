// Stand-in for the host platform's data model: WaveformScpiConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class WaveformScpiConstants
    {
    }
}
