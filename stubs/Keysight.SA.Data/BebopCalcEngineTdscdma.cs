// Stand-in for the host platform's data model: BebopCalcEngineTdscdma (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BebopCalcEngineTdscdma : global::BriroDor.MAC.BebopCalcEngine
    {
        public int AnalysisSubframe { get; set; }
        public int AnalysisTimeSlot { get; set; }
        public global::BriroDor.Types.TriggerSource TriggerSource { get; set; }
    }
}
