// Stand-in for the host platform's services: FrequencyParameterNameStrings (BriroDor.Application).
namespace BriroDor.Application
{
    public class FrequencyParameterNameStrings
    {
    }
}
