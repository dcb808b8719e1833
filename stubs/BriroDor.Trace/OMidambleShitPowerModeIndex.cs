// Stand-in for the host platform's services: OMidambleShitPowerModeIndex (BriroDor.Trace).
namespace BriroDor.Trace
{
    public class OMidambleShitPowerModeIndex
    {
    }
}
