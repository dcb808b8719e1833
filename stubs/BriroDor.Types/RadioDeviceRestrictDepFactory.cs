// Stand-in for the host platform's data model: RadioDeviceRestrictDepFactory (BriroDor.Types).
namespace BriroDor.Types
{
    public class RadioDeviceRestrictDepFactory
    {
    }
}
