// Stand-in for the host platform's data model: BebopCalcEngineLteFdd (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BebopCalcEngineLteFdd : global::BriroDor.MAC.BebopCalcEngine
    {
        public double CaptureMargin { get; set; }
        public bool EnableHardbop { get; set; }
        public bool IsLteEqFreqPerSlotActive { get; set; }
        public bool IsRawMainTimeActive { get; set; }
        public int MaxRbIndex { get; set; }
        public object ParameterData { get; set; }
        public global::BriroDor.Types.TriggerSource TriggerSource { get; set; }
    }
}
