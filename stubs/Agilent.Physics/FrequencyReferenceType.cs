// Stand-in for the host platform's physics and hardware layer: FrequencyReferenceType (Agilent.Physics).
namespace Agilent.Physics
{
    public class FrequencyReferenceType
    {
    }
}
