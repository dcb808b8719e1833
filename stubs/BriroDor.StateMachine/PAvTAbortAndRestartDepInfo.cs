// Stand-in for the host platform's services: PAvTAbortAndRestartDepInfo (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class PAvTAbortAndRestartDepInfo : global::Common.DR.GeneralAbortAndRestartDepInfo
    {
        public PAvTAbortAndRestartDepInfo(global::BriroDor.Application.MeasurementBase measurement, global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, string[] superiors) : base(measurement, (global::System.Collections.IEnumerable)superiors) { _data = _dic = dataDictionary; }
        public PAvTAbortAndRestartDepInfo() : base(null) { }
    }
}
