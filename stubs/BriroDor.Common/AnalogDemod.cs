// Stand-in for the host platform's services: AnalogDemod (BriroDor.Common).
namespace BriroDor.Common
{
    public class AnalogDemod
    {
    }
}
