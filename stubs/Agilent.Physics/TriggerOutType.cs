// Stand-in for the host platform's physics and hardware layer: TriggerOutType (Agilent.Physics).
namespace Agilent.Physics
{
    public class TriggerOutType
    {
    }
}
