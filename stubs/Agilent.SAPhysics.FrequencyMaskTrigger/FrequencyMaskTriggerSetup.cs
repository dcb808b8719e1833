// Stand-in for the host platform's physics and hardware layer: FrequencyMaskTriggerSetup (Agilent.SAPhysics.FrequencyMaskTrigger).
namespace Agilent.SAPhysics.FrequencyMaskTrigger
{
    public class FrequencyMaskTriggerSetup
    {
        public double[] LowerAmplitudePoints { get; set; }
        public double[] LowerFrequencyPoints { get; set; }
        public int Size { get; set; }
        public object TriggerCriteria { get; set; }
        public object TriggerMask { get; set; }
        public double[] UpperAmplitudePoints { get; set; }
        public double[] UpperFrequencyPoints { get; set; }
        public FrequencyMaskTriggerSetup() { }
    }
}
