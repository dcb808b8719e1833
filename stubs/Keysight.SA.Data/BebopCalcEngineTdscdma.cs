// Stand-in for the host platform's data model: BebopCalcEngineTdscdma (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BebopCalcEngineTdscdma
    {
        public int AnalysisSubframe { get; set; }
        public int AnalysisTimeSlot { get; set; }
        public int AverageNumber { get; set; }
        public object BopConfiguration { get; set; }
        public global::System.Collections.Hashtable CalcEngineOutputData { get; set; }
        public object ParameterData { get; set; }
        public int RunNumber { get; set; }
        public object ThreadOutputDataKey { get; set; }
        public global::BriroDor.Types.TriggerSource TriggerSource { get; set; }
    }
}
