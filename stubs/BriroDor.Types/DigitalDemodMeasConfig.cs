// Stand-in for the host platform's data model: DigitalDemodMeasConfig (BriroDor.Types).
namespace BriroDor.Types
{
    public class DigitalDemodMeasConfig
    {
    }
}
