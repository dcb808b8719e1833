// Stand-in for the host platform's data model: AcquisitionDescriptorFactory (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class AcquisitionDescriptorFactory
    {
    }
}
