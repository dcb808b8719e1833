// Stand-in for the host platform's physics and hardware layer: TriggerTimeQualificationCriteria (Agilent.Physics).
namespace Agilent.Physics
{
    public class TriggerTimeQualificationCriteria
    {
    }
}
