// Stand-in for the host platform's physics and hardware layer: TVTriggerSource (Agilent.Physics).
namespace Agilent.Physics
{
    public class TVTriggerSource
    {
    }
}
