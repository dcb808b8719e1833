// Stand-in for the host platform's data model: FrequencyContext (BriroDor.Types).
namespace BriroDor.Types
{
    public class FrequencyContext
    {
    }
}
