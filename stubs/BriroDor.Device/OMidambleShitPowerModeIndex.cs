// Stand-in for the host platform's services: OMidambleShitPowerModeIndex (BriroDor.Device).
namespace BriroDor.Device
{
    public class OMidambleShitPowerModeIndex
    {
    }
}
