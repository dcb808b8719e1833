// Stand-in for the host platform's services: BebopCalcEngineWcdma (MeasCore).
namespace MeasCore
{
    public class BebopCalcEngineWcdma
    {
        public int AverageNumber { get; set; }
        public global::BriroDor.Types.MsrBopConfiguration BopConfiguration { get; set; }
        public global::System.Collections.Hashtable CalcEngineOutputData { get; set; }
        public int MeasOffset { get; set; }
        public object ParameterData { get; set; }
        public int RunNumber { get; set; }
        public bool ScrambleCodeAuto { get; set; }
        public int ScrambleCodeType { get; set; }
        public double SignalChipRate { get; set; }
        public bool SttdMode { get; set; }
        public global::BriroDor.Types.MsrBopConfiguration ThreadOutputDataKey { get; set; }
        public int TotalSlots { get; set; }
    }
}
