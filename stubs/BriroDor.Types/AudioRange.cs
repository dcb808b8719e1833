// Stand-in for the host platform's data model: AudioRange (BriroDor.Types).
namespace BriroDor.Types
{
    public class AudioRange
    {
    }
}
