// Stand-in for the host platform's physics and hardware layer: FrequencyMaskTriggerSetup (Agilent.SAPhysics.FrequencyMaskTrigger).
namespace Agilent.SAPhysics.FrequencyMaskTrigger
{
    public class FrequencyMaskTriggerSetup
    {
    }
}
