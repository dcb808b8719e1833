// Stand-in for the host platform's data model: LowPassFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public class LowPassFilter
    {
    }
}
