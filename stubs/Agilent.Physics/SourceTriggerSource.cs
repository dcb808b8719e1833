// Stand-in for the host platform's physics and hardware layer: SourceTriggerSource (Agilent.Physics).
namespace Agilent.Physics
{
    public class SourceTriggerSource
    {
    }
}
