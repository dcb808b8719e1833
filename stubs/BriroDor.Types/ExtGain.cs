// Stand-in for the host platform's data model: ExtGain (BriroDor.Types).
namespace BriroDor.Types
{
    public class ExtGain
    {
    }
}
