// Stand-in for the host platform's data model: BbiqGainRange (BriroDor.Types).
namespace BriroDor.Types
{
    public class BbiqGainRange
    {
    }
}
