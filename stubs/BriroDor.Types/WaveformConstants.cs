// Stand-in for the host platform's data model: WaveformConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class WaveformConstants
    {
    }
}
