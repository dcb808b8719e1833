// Stand-in for the host platform's data model: RadioDeviceTypes (BriroDor.Types).
namespace BriroDor.Types
{
    public class RadioDeviceTypes
    {
    }
}
