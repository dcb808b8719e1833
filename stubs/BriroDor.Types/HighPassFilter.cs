// Stand-in for the host platform's data model: HighPassFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public class HighPassFilter
    {
    }
}
