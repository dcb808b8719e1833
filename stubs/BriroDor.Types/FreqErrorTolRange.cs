// Stand-in for the host platform's data model: FreqErrorTolRange (BriroDor.Types).
namespace BriroDor.Types
{
    public class FreqErrorTolRange
    {
    }
}
