// Stand-in for the host platform's services: DeviceLabel (BriroDor.LteAdv).
namespace BriroDor.LteAdv
{
    public class DeviceLabel
    {
    }
}
