// Stand-in for the host platform's services: PAvTAbortAndRestartDepInfo (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class PAvTAbortAndRestartDepInfo
    {
        public PAvTAbortAndRestartDepInfo(global::BriroDor.Application.MeasurementBase a0, global::Keysight.SA.Data.DataDictionary a1, string[] a2) { }
        public PAvTAbortAndRestartDepInfo() { }
    }
}
