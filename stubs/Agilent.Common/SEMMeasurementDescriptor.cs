// Stand-in for the host platform's services: SEMMeasurementDescriptor (Agilent.Common).
namespace Agilent.Common
{
    public class SEMMeasurementDescriptor
    {
    }
}
