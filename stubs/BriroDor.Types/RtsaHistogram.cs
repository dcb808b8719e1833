// Stand-in for the host platform's data model: RtsaHistogram (BriroDor.Types).
namespace BriroDor.Types
{
    public class RtsaHistogram
    {
    }
}
