// Stand-in for the host platform's data model: FrequencyParameterWrap (BriroDor.Types).
namespace BriroDor.Types
{
    public class FrequencyParameterWrap
    {
    }
}
