// Stand-in for the host platform's physics and hardware layer: TriggerOutPolarity (Agilent.Physics).
namespace Agilent.Physics
{
    public class TriggerOutPolarity
    {
    }
}
