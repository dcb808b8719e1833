// Stand-in for the host platform's data model: RelativeAmplitude (BriroDor.Types).
namespace BriroDor.Types
{
    public class RelativeAmplitude
    {
    }
}
