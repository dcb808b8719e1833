// Stand-in for the host platform's physics and hardware layer: BebopCalcEngineLteTdd (Agilent.Physics).
namespace Agilent.Physics
{
    public class BebopCalcEngineLteTdd : BriroDor.MAC.Msr.CalcEngineBase
    {
        public int AverageNumber { get; set; }
        public BriroDor.Types.MsrBopConfiguration BopConfiguration { get; set; }
        public System.Collections.Hashtable CalcEngineOutputData { get; set; }
        public double CaptureMargin { get; set; }
        public int MaxRbIndex { get; set; }
        public System.Collections.Hashtable ParameterData { get; set; }
        public int RunNumber { get; set; }
        public BriroDor.Types.MsrBopConfiguration ThreadOutputDataKey { get; set; }
        public BriroDor.Types.TriggerSource TriggerSource { get; set; }
        public BebopCalcEngineLteTdd() { }
    }
}
