// Stand-in for the host platform's data model: BebopCalcEngineLteFdd (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BebopCalcEngineLteFdd : BriroDor.MAC.Msr.CalcEngineBase
    {
        public int AverageNumber { get; set; }
        public global::BriroDor.Types.MsrBopConfiguration BopConfiguration { get; set; }
        public global::System.Collections.Hashtable CalcEngineOutputData { get; set; }
        public double CaptureMargin { get; set; }
        public bool EnableHardbop { get; set; }
        public bool IsLteEqFreqPerSlotActive { get; set; }
        public bool IsRawMainTimeActive { get; set; }
        public int MaxRbIndex { get; set; }
        public object ParameterData { get; set; }
        public int RunNumber { get; set; }
        public global::BriroDor.Types.MsrBopConfiguration ThreadOutputDataKey { get; set; }
        public global::BriroDor.Types.TriggerSource TriggerSource { get; set; }
    }
}
