// Stand-in for the host platform's measurement engines and signal processing: BebopCalcEngineNBIoT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class BebopCalcEngineNBIoT : BriroDor.MAC.Msr.CalcEngineBase
    {
        public int AverageMode { get; set; }
        public int AverageNumber { get; set; }
        public int AverageType { get; set; }
        public BriroDor.Types.MsrBopConfiguration BopConfiguration { get; set; }
        public System.Collections.Hashtable CalcEngineOutputData { get; set; }
        public double CaptureMargin { get; set; }
        public bool IsAllocated { get; set; }
        public bool IsLteEqFreqPerSlotActive { get; set; }
        public bool IsMaster { get; set; }
        public bool IsRawMainTimeActive { get; set; }
        public int MaxRbIndex { get; set; }
        public System.Collections.Hashtable NonBebopParameterData { get; set; }
        public System.Collections.Hashtable ParameterData { get; set; }
        public int RunNumber { get; set; }
        public BriroDor.Types.MsrBopConfiguration ThreadOutputDataKey { get; set; }
        public double TimeScaleFactor { get; set; }
        public object TriggerSource { get; set; }
        public BebopCalcEngineNBIoT() { }
        public BebopCalcEngineNBIoT(BriroDor.MAC.ArrayManagerObserver p0) { }
    }
}
