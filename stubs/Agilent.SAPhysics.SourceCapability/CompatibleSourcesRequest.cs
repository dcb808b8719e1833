// Stand-in for the host platform's physics and hardware layer: CompatibleSourcesRequest (Agilent.SAPhysics.SourceCapability).
namespace Agilent.SAPhysics.SourceCapability
{
    public class CompatibleSourcesRequest
    {
    }
}
