// Stand-in for the host platform's physics and hardware layer: BebopCalcEngineLteTdd (Agilent.Physics).
namespace Agilent.Physics
{
    public class BebopCalcEngineLteTdd : global::BriroDor.MAC.BebopCalcEngine
    {
        public double CaptureMargin { get; set; }
        public int MaxRbIndex { get; set; }
        public BriroDor.Types.TriggerSource TriggerSource { get; set; }
        public BebopCalcEngineLteTdd() { }
    }
}
