// Stand-in for the host platform's services: LteTddPvtMeasDescriptor (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class LteTddPvtMeasDescriptor
    {
    }
}
